/*
 * Turns one XML telegram string into business objects and hands them out through the
 * ParsingCompleted event. Parse resets the shared parsedData and deserializes the string into a
 * Telegram. It then branches on the telegram's type. For the three result types it sets
 * MeasurementType, lets the matching record parser fill parsedData, and unless IsTerminated is
 * set, converts the data and raises the event with a non-empty list. Method records are only
 * parsed and raise no event. Errors are logged and swallowed, and the method returns true whatever
 * happens.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenDirect
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.Logging;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
    using EasyDirect.Framework.Core.EventArguments;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.Parsers.SevenDirect.Calibration;
    using EasyDirect.Framework.PH.Parsers.SevenDirect.Measurement;
    using EasyDirect.Framework.PH.Parsers.SevenDirect.Method;
    using EasyDirect.Framework.PH.Parsers.SevenDirect.Verification;

    public class SevenDirectParser : IParser
    {
        #region Fields

        /// <summary>
        /// These sub-parsers are created once and reused for every telegram. Only parsedData is
        /// rebuilt per call.
        /// </summary>
        private readonly MethodRecordParser methodParser;
        private readonly MeasurementRecordTelegramParser measurementParser;
        private readonly CalibrationRecordTelegramParser calibrationParser;
        private readonly VerificationRecordTelegramParser verificationParser;
        /// <summary>
        /// Replaced on every Parse call, so it only ever holds the data of the telegram currently
        /// being parsed.
        /// </summary>
        private SevenDirectParsedData parsedData;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenDirectParser"/> class.
        /// </summary>
        public SevenDirectParser()
        {
            this.methodParser = new MethodRecordParser();
            this.measurementParser = new MeasurementRecordTelegramParser();
            this.calibrationParser = new CalibrationRecordTelegramParser();
            this.verificationParser = new VerificationRecordTelegramParser();
            // Ensures parsedData and its three result containers exist even before the first Parse
            // call.
            this.Initialize();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when [parsing completed].
        /// </summary>
        public event EventHandler<ParsingCompletedEventArgs> ParsingCompleted;

        #endregion Events

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            this.parsedData = new SevenDirectParsedData();
            // Creates the result containers that the record parsers write into, for example
            // VerificationData.measure_data. Without this call those assignments would throw
            // NullReferenceException.
            this.parsedData.Initialize();
        }

        /// <summary>
        /// Parses the given string.
        /// </summary>
        /// <param name="stringResponse">The string.</param>
        /// <returns>Parsed object.</returns>
        /// <exception cref="EasyDirectFatalException">stringResponse is null.</exception>
        public object Parse(string stringResponse)
        {
            // This check sits outside the try block, so a null input throws to the caller instead
            // of being logged.
            ContractChecks.Requires<EasyDirectFatalException>(
                stringResponse != null,
                "stringResponse is null");
            try
            {
                // Resetting first stops values from a previous telegram from leaking into this
                // telegram's conversion.
                this.Initialize();
                var telegram = this.DeSerializeResult(stringResponse);
                if (telegram != null)
                {
                    var type = telegram.type;
                    // The type names are compared case-insensitively. A type that matches none of
                    // the four branches is silently ignored.
                    if (type.Equals("MethodRecord", StringComparison.OrdinalIgnoreCase))
                    {
                        this.methodParser.Parse(telegram, this.parsedData);
                    }
                    else if (type.Equals("ResultMeasureRecord", StringComparison.OrdinalIgnoreCase))
                    {
                        // MeasurementType is set before parsing because the converters copy it
                        // into every business object they build.
                        this.parsedData.MeasurementType = EasyDirect.Common.Enums.MeasurementTypes.Measurement;
                        this.measurementParser.Parse(telegram, this.parsedData);
                        // IsTerminated is set by the record parsing. When it is set, no conversion
                        // runs and no event is raised.
                        if (!this.parsedData.IsTerminated)
                        {
                            var converter = new MeasurementBoConverter();
                            // ToList materializes the results once, so the Any check and the event
                            // argument see the same list.
                            var boData = converter.ConvertToBo(this.parsedData).ToList();
                            // An empty list, such as the one the verification converter returns
                            // after a build failure, raises no event.
                            if (boData.Any())
                            {
                                this.ParsingCompleted?.Invoke(this, new ParsingCompletedEventArgs(boData));
                            }
                        }
                    }
                    else if (type.Equals("ResultCalibrationRecord", StringComparison.OrdinalIgnoreCase))
                    {
                        this.parsedData.MeasurementType = EasyDirect.Common.Enums.MeasurementTypes.Calibration;
                        this.calibrationParser.Parse(telegram, this.parsedData);
                        if (!this.parsedData.IsTerminated)
                        {
                            var converter = new CalibrationBoConverter();
                            var boData = converter.ConvertToBo(this.parsedData).ToList();
                            if (boData.Any())
                            {
                                this.ParsingCompleted?.Invoke(this, new ParsingCompletedEventArgs(boData));
                            }
                        }
                    }
                    else if (type.Equals("ResultVerificationRecord", StringComparison.OrdinalIgnoreCase))
                    {
                        this.parsedData.MeasurementType = EasyDirect.Common.Enums.MeasurementTypes.Verification;
                        this.verificationParser.Parse(telegram, this.parsedData);
                        if (!this.parsedData.IsTerminated)
                        {
                            var converter = new VerificationBoConverter();
                            var boData = converter.ConvertToBo(this.parsedData).ToList();
                            if (boData.Any())
                            {
                                this.ParsingCompleted?.Invoke(this, new ParsingCompletedEventArgs(boData));
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Deserialization errors and converter exceptions for incomplete data all end
                // here. The caller then receives neither an exception nor an event.
                Logger.LogError(exception);
            }

            // The return value carries no result. Parsed data reaches callers only through
            // ParsingCompleted.
            return true;
        }

        private Telegram DeSerializeResult(string xmlString)
        {
            Telegram telegram = null;
            try
            {
                if (xmlString != null)
                {
                    var xmlSerializer = new XmlSerializer(typeof(Telegram));
                    using (var stringReader = new StringReader(xmlString))
                    {
                        // Setting XmlResolver to null stops the reader from resolving external
                        // resources referenced by the XML.
                        var xmlReaderSettings = new XmlReaderSettings() { XmlResolver = null };
                        using (var reader = XmlReader.Create(stringReader, xmlReaderSettings))
                        {
                            telegram = (Telegram)xmlSerializer.Deserialize(reader);
                        }
                    }
                }
            }
            catch (InvalidOperationException ioe)
            {
                // XmlSerializer reports malformed XML as an InvalidOperationException. It is
                // rethrown with the full input string and the inner message appended, then logged
                // by Parse.
                throw new EasyDirectException(
                    "An error occurred during deserialization of xml \"" + xmlString + "\". " + (ioe.InnerException != null ? ioe.InnerException.Message : string.Empty),
                    ioe);
            }

            return telegram;
        }

        #endregion Methods
    }
}
