namespace EasyDirect.Framework.Common.InstrumentDataLogging
{
    #region References

    using System;
    using System.Globalization;
    using System.IO;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;

    #endregion References

    /// <summary>
    /// Logging communication data flow for CD and CF instruments
    /// </summary>
    public class InstrumentCommunicationLogger
    {
        #region Private Members

        /// <summary>
        /// Max file size in bytes
        /// </summary>
        private const long Maxfilesize = 10485760L; // 10 MB

        /// <summary>
        /// Date format variable
        /// </summary>
        private const string Dateformat = "yyyy-MM-dd HH:mm:ss.fff tt";

        /// <summary>
        /// logfile
        /// </summary>
        private readonly string logFile;

        /// <summary>
        /// lock object
        /// </summary>
        private readonly object lockObj = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFile">Log file path</param>
        public InstrumentCommunicationLogger(string logFile)
        {
            this.logFile = logFile;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Write request log
        /// </summary>
        /// <param name="requestData">command</param>
        public void WriteRequestLogData(string requestData)
        {
            // The invariant culture keeps the timestamp layout the same on every machine
            // regardless of regional settings.
            string logData = string.Format(CultureInfo.InvariantCulture, "{0} :- ---Tx---> {1}", DateTime.Now.ToString(Dateformat, CultureInfo.InvariantCulture), requestData);
            this.WriteLogData(logData);
        }

        /// <summary>
        /// Write response log
        /// </summary>
        /// <param name="responseData">response received</param>
        public void WriteResponseLogData(string responseData)
        {
            string logData = string.Format(CultureInfo.InvariantCulture, "{0} :- <---Rx--- {1}", DateTime.Now.ToString(Dateformat, CultureInfo.InvariantCulture), responseData);
            this.WriteLogData(logData);
        }

        /// <summary>
        /// Write Instrument Information
        /// </summary>
        /// <param name="details">instrument data</param>
        public void WriteInstrumentInformation(EasyDirect.PH.BusinessObjects.InstrumentDetails details)
        {
            ContractChecks.Requires<EasyDirectException>(details != null, "details is null");

            string info = string.Format(
                   CultureInfo.InvariantCulture,
                   "Instrument Type: {0}; Serial Number: {1}; Firmware version: {2}; Friendly Name: {3}; Date/Time: {4}",
                   details.InstrumentType,
                   details.SerialNumber,
                   details.InstrumentSoftwareVersion,
                   details.InstrumentFriendlyName,
                   DateTime.Now.ToString(Dateformat, CultureInfo.InvariantCulture));

            // The border is two characters shorter than the info line: "*" padded to Length - 2,
            // plus the trailing "*", gives Length - 1 characters.
            this.WriteLogData("*".PadRight(info.Length - 2, '-') + "*");
            this.WriteLogData(info);
            this.WriteLogData("*".PadRight(info.Length - 2, '-') + "*");
        }

        /// <summary>
        /// Write the log
        /// </summary>
        /// <param name="message">Log Message</param>
        private void WriteLogData(string message)
        {
            // The target file is chosen per write, so logging moves to the next numbered file once
            // the current one reaches the size limit.
            string validLogFile = this.GetValidLogFileName();

            if (!string.IsNullOrEmpty(validLogFile))
            {
                if (!File.Exists(validLogFile))
                {
                    string dir = Path.GetDirectoryName(validLogFile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    // Close releases the handle from File.Create at once, so the StreamWriter
                    // below can open the same file.
                    File.Create(validLogFile).Close();
                }

                // Use to ensure that only 1 thread can access per time. "lock" used for Write when multi instruments connect to PC the same time
                lock (this.lockObj)
                {
                    try
                    {
                        // Opening in append mode per message keeps the file closed between writes
                        // so other processes can read it.
                        using (StreamWriter sw = new StreamWriter(validLogFile, append: true))
                        {
                            sw.WriteLine(message);
                        }
                    }
                    catch
                    {
                        // ignore this error -- can be due to having multi instrument connected
                        // to the same pc, as any create new log file with same name
                    }
                }
            }
        }

        /// <summary>
        /// Get Valid log file Name
        /// </summary>
        /// <returns>valid log file</returns>
        private string GetValidLogFileName()
        {
            // Two instruments (CD & CF) can exist in the same terminal
            string fileName = this.logFile;
            // Numbering starts at 1, so the sequence is name.txt, name1.txt, name2.txt and so on.
            int i = 1;
            // The loop ends at the first file that either does not exist or is under the size
            // limit.
            while (File.Exists(fileName))
            {
                FileInfo fi = new FileInfo(fileName);

                // Check if the file is greater than Max file size. If so, check if other filenames exist.
                // Else break, as the fileName is valid
                // For e.g. Suppose xxx.txt is greater than 10 MB, and xxx1.txt is not , break in this case
                // else if xxx1.txt is also greater than 10 MB we check for next file .....(xxx2.txt, xxx3.txt)
                if (fi.Length < Maxfilesize)
                {
                    break;
                }

                // The base name always comes from the original path, so the 3rd file is name2.txt
                // rather than name12.txt.
                fileName = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}{2}{3}", Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(this.logFile), i, Path.GetExtension(fileName));
                i++;
            }

            return fileName;
        }
    }

    #endregion

}
