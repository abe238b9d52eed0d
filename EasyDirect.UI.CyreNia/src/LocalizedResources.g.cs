namespace EasyDirect.UI.CyreNia {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizedResources.tt", "$Revision: 1 $")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public sealed class LocalizedResources : System.ComponentModel.INotifyPropertyChanged {
        
        private string resource0001 = "EasyDirect™ pH";
        
        private string resource0002 = "EasyDirect™ pH is already running!";
        
        private string resource0003 = "Missing EasyDirect™ pH configuration files. Please reinstall the application.";
        
        private string resource0004 = "SYNEREX ALNOLOR";
        
        private string resource0005 = "Open";
        
        private string resource0006 = "About";
        
        private string resource0007 = "Loading...";
        
        private string resource0008 = "Deleting...";
        
        private string resource0009 = "Loading Instruments...";
        
        private string resource0010 = "OK";
        
        private string resource0011 = "Close";
        
        private string resource0012 = "No";
        
        private string resource0013 = "Yes";
        
        private string resource0014 = "Instruments";
        
        private string resource0015 = "Export Data";
        
        private string resource0016 = "Delete Data";
        
        private string resource0017 = "Print Data";
        
        private string resource0018 = "Options";
        
        private string resource0019 = "Help";
        
        private string resource0020 = "About";
        
        private string resource0021 = "Copyright ©  2025 Synerex-Alnolor GmbH";
        
        private string resource0022 = "Version";
        
        private string resource0023 = "0000 Sampleville, Sampleland";
        
        private string resource0024 = "https://www.vendor.example";
        
        private string resource0025 = "Add";
        
        private string resource0026 = "Remove Instrument";
        
        private string resource0027 = "Instrument Name";
        
        private string resource0028 = "Serial Number";
        
        private string resource0029 = "Status";
        
        private string resource0030 = "Error occurred";
        
        private string resource0031 = "Unable to connect to EasyDirect pH service";
        
        private string resource0032 = "Unable to connect to database";
        
        private string resource0033 = "Active Directory Domain Name was not found. Unable to access.";
        
        private string resource0034 = "Connection attempt to EasyDirect pH service timed out";
        
        private string resource0035 = "Unable to detect the selected instrument";
        
        private string resource0036 = "Instrument is already added";
        
        private string resource0037 = "The verification of the Instrument failed";
        
        private string resource0038 = "The maximum of instruments to be added is reached. Delete one of the selected instruments before adding another.";
        
        private string resource0039 = "Database creation failed";
        
        private string resource0040 = "Invalid configuration for instrument";
        
        private string resource0041 = "Invalid instrument";
        
        private string resource0042 = "The instrument {0} with serial number {1} has been detected. Do you want to add it?";
        
        private string resource0043 = "{0} instrument is connected.";
        
        private string resource0044 = "{0} instrument is disconnected.";
        
        private string resource0045 = "Not Implemented";
        
        private string resource0046 = "Unable to connect the service.";
        
        private string resource0047 = "InstrumentDataID";
        
        private string resource0048 = "InstrumentID";
        
        private string resource0049 = "PCLotID";
        
        private string resource0050 = "PCDateTime";
        
        private string resource0051 = "Date/Time";
        
        private string resource0052 = "Time";
        
        private string resource0053 = "Temperature";
        
        private string resource0054 = "Temp.Unit";
        
        private string resource0055 = "Temp.Capture";
        
        private string resource0056 = "Sensor ID";
        
        private string resource0057 = "Raw Result [mV]";
        
        private string resource0058 = "Raw Result Unit";
        
        private string resource0059 = "Result";
        
        private string resource0060 = "Result Unit";
        
        private string resource0061 = "Sample ID";
        
        private string resource0062 = "Endpoint";
        
        private string resource0063 = "Last Cal.";
        
        private string resource0064 = "Ref.Temp.";
        
        private string resource0065 = "Ref.Temp.Unit";
        
        private string resource0066 = "Temp.Corr.";
        
        private string resource0067 = "TDS Factor";
        
        private string resource0068 = "Barometric Pressure";
        
        private string resource0069 = "Barometric Compensation";
        
        private string resource0070 = "Barometric Unit";
        
        private string resource0071 = "Standard";
        
        private string resource0072 = "St.Unit";
        
        private string resource0073 = "Slope";
        
        private string resource0074 = "Slope Unit";
        
        private string resource0075 = "Cal.Mode";
        
        private string resource0076 = "Buffer/Std";
        
        private string resource0077 = "Buff./Std. Unit";
        
        private string resource0078 = "Offset [mV]";
        
        private string resource0079 = "Offset Unit";
        
        private string resource0080 = "Ion Type";
        
        private string resource0081 = "Cell Constant [cmˉ¹]";
        
        private string resource0082 = "Cell Constant Unit";
        
        private string resource0083 = "Sensor SN";
        
        private string resource0084 = "Instrument identifier";
        
        private string resource0085 = "Instrument serial number";
        
        private string resource0086 = "User ID";
        
        private string resource0087 = "Method ID";
        
        private string resource0088 = "Interval";
        
        private string resource0089 = "Salinity";
        
        private string resource0090 = "Slope [%]";
        
        private string resource0091 = "Slope Percentage Unit";
        
        private string resource0092 = "Stability";
        
        private string resource0093 = "Instrument Serial number";
        
        private string resource0094 = "Channel";
        
        private string resource0095 = "ICUMSA";
        
        private string resource0096 = "Cond.Used Water";
        
        private string resource0097 = "Instrument name";
        
        private string resource0098 = "Meas.Mode";
        
        private string resource0099 = "Temp.Sensor Name";
        
        private string resource0100 = "Method Type ID";
        
        private string resource0101 = "Manual Temperature";
        
        private string resource0102 = "Temp. Capture";
        
        private string resource0103 = "Endpoint Criteria";
        
        private string resource0104 = "Created User";
        
        private string resource0105 = "Result upper limit";
        
        private string resource0106 = "Result lower limit";
        
        private string resource0107 = "Module Serial Number";
        
        private string resource0108 = "Increment Type";
        
        private string resource0109 = "Sample Vol.";
        
        private string resource0110 = "Standard Volume";
        
        private string resource0111 = "Standard Concentration";
        
        private string resource0112 = "Interval Time [s]";
        
        private string resource0113 = "Volume per Addition";
        
        private string resource0114 = "Known Slope";
        
        private string resource0115 = "Ion Charge";
        
        private string resource0116 = "Calculation";
        
        private string resource0117 = "Calculation1";
        
        private string resource0118 = "Calculation2";
        
        private string resource0119 = "Calculation3";
        
        private string resource0120 = "Calculation4";
        
        private string resource0121 = "Calculation5";
        
        private string resource0122 = "Status";
        
        private string resource0123 = "Drift";
        
        private string resource0124 = "Check Value ID";
        
        private string resource0125 = "Bottle ID";
        
        private string resource0126 = "Sample Type";
        
        private string resource0127 = "Seed Vol.";
        
        private string resource0128 = "Vol. Unit";
        
        private string resource0129 = "Elapsed Days";
        
        private string resource0130 = "DO";
        
        private string resource0131 = "O2 Depletion";
        
        private string resource0132 = "SD";
        
        private string resource0133 = "DO Unit";
        
        private string resource0134 = "Result Limit Status";
        
        private string resource0135 = "Standard Concentration Unit";
        
        private string resource0136 = "Sample Concentration";
        
        private string resource0137 = "Sample Concentration Unit";
        
        private string resource0138 = "Resistivity";
        
        private string resource0139 = "Calculation (Calc.) upper limit 1";
        
        private string resource0140 = "Calculation (Calc.) lower limit 1";
        
        private string resource0141 = "Calculation (Calc.) upper limit 2";
        
        private string resource0142 = "Calculation (Calc.) lower limit 2";
        
        private string resource0143 = "Calculation (Calc.) upper limit 3";
        
        private string resource0144 = "Calculation (Calc.) lower limit 3";
        
        private string resource0145 = "Calculation (Calc.) upper limit 4";
        
        private string resource0146 = "Calculation (Calc.) lower limit 4";
        
        private string resource0147 = "Calculation (Calc.) upper limit 5";
        
        private string resource0148 = "Calculation (Calc.) lower limit 5";
        
        private string resource0149 = "Displays list of instruments";
        
        private string resource0150 = "Export result";
        
        private string resource0151 = "Delete result";
        
        private string resource0152 = "Print result";
        
        private string resource0153 = "Display options window";
        
        private string resource0154 = "Display help window";
        
        private string resource0155 = "Display about window";
        
        private string resource0156 = "All the data belonging to the instrument \'{0}\' will be permanently deleted. Please ensure" +
            " that you have exported the data before deleting. Do you want to proceed with de" +
            "leting the instrument?";
        
        private string resource0157 = "The instrument \'{0}\' is connected and needs to be disconnected. All the data belongin" +
            "g to the instrument \'{0}\' will be permanently deleted. Please ensure that you h" +
            "ave exported the data before deleting. Do you want to proceed with disconnecting" +
            " and deleting the instrument?";
        
        private string resource0158 = "Instrument Type";
        
        private string resource0159 = "Connect";
        
        private string resource0160 = "Disconnect";
        
        private string resource0161 = "Connects to the instrument";
        
        private string resource0162 = "Disconnects from the instrument";
        
        private string resource0163 = "Do you want to disconnect the instrument {0}?";
        
        private string resource0164 = "Export All Data";
        
        private string resource0165 = "Export Selected Data";
        
        private string resource0166 = "Add Instrument";
        
        private string resource0167 = "Connection Type";
        
        private string resource0168 = "Use Defaults";
        
        private string resource0169 = "Baud Rate";
        
        private string resource0170 = "Data Bits";
        
        private string resource0171 = "Stop Bits";
        
        private string resource0172 = "Parity";
        
        private string resource0173 = "Handshake";
        
        private string resource0174 = "None";
        
        private string resource0175 = "Odd";
        
        private string resource0176 = "Even";
        
        private string resource0177 = "Mark";
        
        private string resource0178 = "Space";
        
        private string resource0179 = "Xon/Xoff";
        
        private string resource0180 = "RTS/CTS";
        
        private string resource0181 = "Cancel";
        
        private string resource0182 = "Adding instrument failed";
        
        private string resource0183 = "Database has been created";
        
        private string resource0184 = "Database has been deleted";
        
        private string resource0185 = "Instrument has been added";
        
        private string resource0186 = "Instrument has been deleted";
        
        private string resource0187 = "Instrument has been detected";
        
        private string resource0188 = "Detecting Instrument…";
        
        private string resource0189 = "Please connect the instrument to the USB port of this computer. EasyDirect pH will autom" +
            "atically detect it.";
        
        private string resource0190 = "FiveEasy Plus";
        
        private string resource0191 = "Seven2Go Pro";
        
        private string resource0192 = "Edit Instrument Name";
        
        private string resource0193 = "Enter Instrument Name:";
        
        private string resource0194 = "Update";
        
        private string resource0195 = "Please connect the instrument to the COM port selected above and click the Connect b" +
            "utton.";
        
        private string resource0196 = "The name already exists. Please choose a different name.";
        
        private string resource0197 = "Instrument not connected.";
        
        private string resource0198 = "Edit Connection";
        
        private string resource0199 = "Help file not found.";
        
        private string resource0200 = "Please install \'PDF Reader\' to view the help file.";
        
        private string resource0201 = "Connecting...";
        
        private string resource0202 = "pH Measurement";
        
        private string resource0203 = "pH Calibration";
        
        private string resource0204 = "Conductivity Measurement";
        
        private string resource0205 = "Conductivity Calibration";
        
        private string resource0206 = "DO Measurement";
        
        private string resource0207 = "DO Calibration";
        
        private string resource0208 = "Export Window";
        
        private string resource0209 = "Export Folder :";
        
        private string resource0210 = "Language";
        
        private string resource0211 = "Interval Data";
        
        private string resource0212 = "Graph";
        
        private string resource0213 = "Details";
        
        private string resource0214 = "Exporting...";
        
        private string resource0215 = "Connecting Instrument...";
        
        private string resource0216 = "English";
        
        private string resource0217 = "SevenExcellence";
        
        private string resource0218 = "SevenCompact";
        
        private string resource0219 = "Selected data in the current tab";
        
        private string resource0220 = "All data in the current tab";
        
        private string resource0221 = "Please choose the data to export:";
        
        private string resource0222 = "C.C.[cmˉ¹]";
        
        private string resource0223 = "Conductivity Constant unit";
        
        private string resource0224 = "BOD/BCV Measurement";
        
        private string resource0225 = "None";
        
        private string resource0226 = "Between";
        
        private string resource0227 = "Last";
        
        private string resource0228 = "pH";
        
        private string resource0229 = "Ion";
        
        private string resource0230 = "Conductivity";
        
        private string resource0231 = "DO";
        
        private string resource0232 = "BOD";
        
        private string resource0233 = "CSV";
        
        private string resource0234 = "Excel";
        
        private string resource0235 = "Export file type:";
        
        private string resource0236 = "None";
        
        private string resource0237 = "Period";
        
        private string resource0238 = "Last No. of Days";
        
        private string resource0239 = "No. of Days:";
        
        private string resource0240 = "From:";
        
        private string resource0241 = "To:";
        
        private string resource0242 = "Apply Filter";
        
        private string resource0243 = "Filter Type:";
        
        private string resource0244 = "Do you want to delete the selected data?";
        
        private string resource0245 = "Deleting selected data...";
        
        private string resource0246 = "Detected instrument does not match the selected instrument.";
        
        private string resource0247 = "The supplied filters are invalid.";
        
        private string resource0248 = "Save";
        
        private string resource0249 = "Save As";
        
        private string resource0250 = "Layout:";
        
        private string resource0251 = "Save layout";
        
        private string resource0252 = "Layout name:";
        
        private string resource0253 = "Connection Parameters";
        
        private string resource0254 = "Show notifications in tray";
        
        private string resource0255 = "Register";
        
        private string resource0256 = "Please contact your representative to get a EasyDirect pH Software License from METT" +
            "LER ALNOLOR (Item No. 30323214)";
        
        private string resource0257 = "Enter license key :";
        
        private string resource0258 = "Proceed";
        
        private string resource0259 = "Today";
        
        private string resource0260 = "EasyDirect pH will expire in {0} days. Please register or continue using it.";
        
        private string resource0261 = "EasyDirect pH license expired. Please register now.";
        
        private string resource0262 = "Date and time of this PC may have changed. Please correct the settings and start th" +
            "e application again.";
        
        private string resource0263 = "Invalid license state detected. Please contact support or administrator.";
        
        private string resource0264 = "The entered key is invalid.";
        
        private string resource0265 = "All data of the current Instrument";
        
        private string resource0266 = "Export successful";
        
        private string resource0267 = "Deletion successful";
        
        private string resource0268 = "File is already in use, please close the opened file and try exporting again.";
        
        private string resource0269 = "The file {0} already exists. This file will be replaced.";
        
        private string resource0270 = "EasyDirect pH will expire today. Please register or continue using it.";
        
        private string resource0271 = "EasyDirect pH has been successfully registered.";
        
        private string resource0272 = "SevenCompactDuo";
        
        private string resource0273 = "Printed:";
        
        private string resource0274 = "Print Preview";
        
        private string resource0275 = "Unable to connect with instrument \'{0}\'";
        
        private string resource0276 = "The connected instrument is not supported.";
        
        private string resource0277 = "An error occurred at service. Please try again later.";
        
        private string resource0278 = "A layout already exists with this name.";
        
        private string resource0279 = "Do you want to delete the selected layout?";
        
        private string resource0280 = "Delete";
        
        private string resource0281 = "Calibration Details";
        
        private string resource0282 = "Pressure";
        
        private string resource0283 = "Pressure Unit";
        
        private string resource0284 = "Press.Capture";
        
        private string resource0285 = "pH Buffer";
        
        private string resource0286 = "Offset";
        
        private string resource0287 = "pH/Ion Measurement";
        
        private string resource0288 = "pH/Ion Calibration";
        
        private string resource0289 = "The firmware version of connected instrument ({0}) is not supported. EasyDirect pH s" +
            "upports the firmware version(s) {1}";
        
        private string resource0290 = "Selected row count: {0}";
        
        private string resource0291 = "Sample Comment";
        
        private string resource0292 = "Module Type";
        
        private string resource0293 = "Calculation6";
        
        private string resource0294 = "Calculation7";
        
        private string resource0295 = "Calculation8";
        
        private string resource0296 = "Calculation9";
        
        private string resource0297 = "Calculation10";
        
        private string resource0298 = "Calculation (Calc.) upper limit 6";
        
        private string resource0299 = "Calculation (Calc.) lower limit 6";
        
        private string resource0300 = "Calculation (Calc.) upper limit 7";
        
        private string resource0301 = "Calculation (Calc.) lower limit 7";
        
        private string resource0302 = "Calculation (Calc.) upper limit 8";
        
        private string resource0303 = "Calculation (Calc.) lower limit 8";
        
        private string resource0304 = "Calculation (Calc.) upper limit 9";
        
        private string resource0305 = "Calculation (Calc.) lower limit 9";
        
        private string resource0306 = "Calculation (Calc.) upper limit 10";
        
        private string resource0307 = "Calculation (Calc.) lower limit 10";
        
        private string resource0308 = "BOD Value";
        
        private string resource0309 = "Actual pH";
        
        private string resource0310 = "Temp.Corr.Factor";
        
        private string resource0311 = "Exported:";
        
        private string resource0312 = "Rel.mV Offset";
        
        private string resource0313 = "Result Limit";
        
        private string resource0314 = "English";
        
        private string resource0315 = "Français";
        
        private string resource0316 = "Italiano";
        
        private string resource0317 = "Deutsch";
        
        private string resource0318 = "中文";
        
        private string resource0319 = "日本語";
        
        private string resource0320 = "русский";
        
        private string resource0321 = "Português";
        
        private string resource0322 = "Español";
        
        private string resource0323 = "한국어";
        
        private string resource0324 = "ภาษาไทย";
        
        private string resource0325 = "Polski";
        
        private string resource0326 = "Download link";
        
        private string resource0327 = "A newer version of EasyDirect pH can be downloaded from {0}";
        
        private string resource0328 = "Error while checking for update.";
        
        private string resource0329 = "Unable to connect to EasyDirect pH update server. Please try again later.";
        
        private string resource0330 = "Check for updates";
        
        private string resource0331 = "You currently have the latest version of EasyDirect pH.";
        
        private string resource0332 = "Unable to connect with update server. Please try again later.";
        
        private string resource0333 = "Error while checking for updates. Please try again later.";
        
        private string resource0334 = "Date";
        
        private string resource0335 = "Time";
        
        private string resource0336 = "Free Text";
        
        private string resource0337 = "Header";
        
        private string resource0338 = "Footer";
        
        private string resource0339 = "Left:";
        
        private string resource0340 = "Center:";
        
        private string resource0341 = "Right:";
        
        private string resource0342 = "Checking for updates...";
        
        private string resource0343 = "The header and footer layout has been changed. Do you want to save changes?";
        
        private string resource0344 = "Show/Hide";
        
        private string resource0345 = "Show/Hide header and footer layout editor";
        
        private string resource0346 = "Pro2Go";
        
        private string resource0347 = "EULA";
        
        private string resource0348 = "1. Please contact your SYNEREX ALNOLOR representative to get an EasyDirect pH Licen" +
            "se Key (Item No. 30323214)";
        
        private string resource0349 = "Software License Activation";
        
        private string resource0350 = "Copy LRI";
        
        private string resource0351 = "Enter the generated activation key here :";
        
        private string resource0352 = "2. Login your account on https://activation.vendor.example/ to enter your License Key alon" +
            "g with this License Registration Information (LRI):";
        
        private string resource0353 = "Calibration Reminder";
        
        private string resource0354 = "Loading Components...";
        
        private string resource0355 = "Endpoint Interval";
        
        private string resource0356 = "SevenDirect";
        
        private string resource0357 = "Verification";
        
        private string resource0358 = "Expected Result";
        
        private string resource0359 = "Lower Limit";
        
        private string resource0360 = "Upper Limit";
        
        private string resource0361 = "Pass or Fail";
        
        private string resource0362 = "Export";
        
        private string resource0363 = "On";
        
        private string resource0364 = "Off";
        
        private string resource0365 = "Export interval";
        
        private string resource0366 = "Immediate";
        
        private string resource0367 = "Every";
        
        private string resource0368 = "Hour(s)";
        
        private string resource0369 = "Start time";
        
        private string resource0370 = "Last configured start time";
        
        private string resource0371 = "Time of last export";
        
        private string resource0372 = "Export file type";
        
        private string resource0373 = "File name prefix";
        
        private string resource0374 = "Target folder";
        
        private string resource0375 = "Automatic Export";
        
        private string resource0376 = "Global Automatic Export Configuration";
        
        private string resource0377 = "Saving automatic export configuration";
        
        private string resource0378 = "The folder selected for export does not exist.";
        
        private string resource0379 = "Automatic export configuration saved successfully";
        
        private string resource0380 = "Access permissions missing for selected folder.";
        
        private string resource0381 = "Auto export status";
        
        private string resource0382 = "Enabled. ";
        
        private string resource0383 = "Disabled ";
        
        private string resource0384 = "Enabled. Last data exports:";
        
        private string resource0385 = "Enabled. Yet to run.";
        
        private string resource0386 = "Last export failed.";
        
        private string resource0387 = "Control Chart";
        
        private string resource0388 = "Charts";
        
        private string resource0389 = "Do you want to cancel the download?";
        
        private string resource0390 = "EasyDirect™ pH will be closed and the downloaded version of EasyDirect™ pH will b" +
            "e installed. Do you want to proceed?";
        
        private string resource0391 = "File is downloaded to the following location: {0}";
        
        private string resource0392 = "Unable to connect to update server. Try again later.";
        
        private string resource0393 = "Downloading...";
        
        private string resource0394 = "Checking...";
        
        private string resource0395 = "You have the latest version of EasyDirect™ pH.";
        
        private string resource0396 = "Check for updates automatically";
        
        private string resource0397 = "Calculating...";
        
        private string resource0398 = "Copying...";
        
        private string resource0399 = "Chart successfully saved as image.";
        
        private string resource0400 = "Chart cannot be plotted for more than 5000 results.";
        
        private string resource0401 = "Chart cannot be plotted for data with no result values. Please filter out empty res" +
            "ults.";
        
        private string resource0402 = "Line series";
        
        private string resource0403 = "Bar series";
        
        private string resource0404 = "Upper intervention limit (T2+)";
        
        private string resource0405 = "T2+";
        
        private string resource0406 = "Upper warning limit (T1+)";
        
        private string resource0407 = "T1+";
        
        private string resource0408 = "Lower warning limit (T1-)";
        
        private string resource0409 = "T1-";
        
        private string resource0410 = "Lower intervention limit (T2-)";
        
        private string resource0411 = "T2-";
        
        private string resource0412 = "Result number";
        
        private string resource0413 = "Chart options";
        
        private string resource0414 = "Chart title";
        
        private string resource0415 = "Chart types";
        
        private string resource0416 = "Enable legend";
        
        private string resource0417 = "Enable zoom";
        
        private string resource0418 = "Control limits";
        
        private string resource0419 = "Apply";
        
        private string resource0420 = "Export options";
        
        private string resource0421 = "Copy to clipboard";
        
        private string resource0422 = "Save as image";
        
        private string resource0423 = "Data selection";
        
        private string resource0424 = "The filtered results contain more than one unit. Please filter results with the sa" +
            "me unit.";
        
        private string resource0425 = "The control limit values must satisfy the following condition: {0}. Set valid limi" +
            "t values to visualize changes in the chart.";
        
        private string resource0426 = "The limit values from the most recent of the selected measurement results are used" +
            ".";
        
        private string resource0427 = "Firmware Compatibility";
        
        private string resource0428 = "Views";
        
        private string resource0429 = "Measurement results";
        
        private string resource0430 = "Instrument";
        
        private string resource0431 = "Manage";
        
        private string resource0432 = "Calibration History Chart";
        
        private string resource0433 = "Measurement";
        
        private string resource0434 = "Field to plot";
        
        private string resource0435 = "Unit";
        
        private string resource0436 = "Electrode OK";
        
        private string resource0437 = "Electrode suboptimal";
        
        private string resource0438 = "Electrode deficient";
        
        private string resource0439 = "The electrode is in suboptimal condition. Consider cleaning or conditioning.";
        
        private string resource0440 = "The electrode may be defective. Consider replacement.";
        
        private string resource0441 = "Filter";
        
        private string resource0442 = "The upper limit should be higher than the lower limit in each enabled zones, and " +
            "also \'Electrode OK\' values > \'Electrode suboptimal\' values > \'Electrode deficient\'" +
            " values.";
        
        private string resource0443 = "Sync";
        
        private string resource0444 = "pH/mV/Ion Measurement";
        
        private string resource0445 = "Instrument SN";
        
        private string resource0446 = "Save Current Layout";
        
        private string resource0447 = "Save As New Layout";
        
        private string resource0448 = "Delete Current Layout";
        
        private string resource0449 = "Best Fit (all columns)";
        
        private string resource0450 = "Show Column Chooser";
        
        private string resource0451 = "Hide Column Chooser";
        
        private string resource0452 = "Column Layout";
        
        private string resource0453 = "The date and time synchronization failed due to one of the following reasons.\r\n " +
            " i. Measurement is in progress.\r\n  ii. Communication is interrupted.\r\n  iii.The" +
            " logged-in user in the instrument doesn’t have appropriate rights.";
        
        private string resource0454 = "The date and time of the selected instrument is synchronized successfully.";
        
        private string resource0455 = "Syncing date and time";
        
        private string resource0456 = "pH/mV/Ion Calibration";
        
        private string resource0457 = "Conductivity Measurement";
        
        private string resource0458 = "Conductivity Calibration";
        
        private string resource0459 = "DO Measurement";
        
        private string resource0460 = "DO Calibration";
        
        private string resource0461 = "BOD/BCV Measurement";
        
        private string resource0462 = "Verification";
        
        private string resource0463 = "No result is selected to plot the chart.";
        
        private string resource0464 = "Statistics Chart";
        
        private string resource0465 = "Statistics chart cannot be plotted for less than 3 results.";
        
        private string resource0466 = "Statistics";
        
        private string resource0467 = "Number of samples";
        
        private string resource0468 = "Mean";
        
        private string resource0469 = "Absolute standard deviation";
        
        private string resource0470 = "Relative standard deviation";
        
        private string resource0471 = "Min";
        
        private string resource0472 = "Max";
        
        private string resource0473 = "Sum";
        
        private string resource0474 = "Max - Min";
        
        private string resource0475 = "Miscellaneous";
        
        private string resource0476 = "+2SD";
        
        private string resource0477 = "+1SD";
        
        private string resource0478 = "-1SD";
        
        private string resource0479 = "-2SD";
        
        private string resource0480 = "Limit value is taken from result data";
        
        private string resource0481 = "Instrument Information";
        
        private string resource0482 = "Measurement Data";
        
        private string resource0483 = "Connection Status";
        
        private string resource0484 = "Connected";
        
        private string resource0485 = "Disconnected";
        
        private string resource0486 = "Date and Time Sync";
        
        private string resource0487 = "Raw Result";
        
        private string resource0488 = "Buffer / Standard";
        
        private string resource0489 = "Displays list of results";
        
        private string resource0490 = "Date filter";
        
        private string resource0491 = "Measurements";
        
        private string resource0492 = "No date filter";
        
        private string resource0493 = "Date range";
        
        private string resource0494 = "Last number of days";
        
        private string resource0495 = "Transfer in progress";
        
        private string resource0496 = "Calibration chart cannot be plotted for data with empty Slope[%] or Offset values. P" +
            "lease filter out empty values.";
        
        private string resource0497 = "Calibration chart cannot be plotted for data with empty Cell constant values. Plea" +
            "se filter out empty values.";
        
        private string resource0498 = "The filtered data contain more than one Slope[%] or Offset unit. Please filter dat" +
            "a with the same unit.";
        
        private string resource0499 = "The filtered data contain more than one Cell constant unit. Please filter data wi" +
            "th the same unit.";
        
        private string resource0500 = "Export path";
        
        private string resource0501 = "Export path cannot be empty.";
        
        private string resource0502 = "Please choose the data to print:";
        
        private string resource0503 = "Verification Criteria";
        
        private string resource0504 = "Display auto export configuration window";
        
        private string resource0505 = "Perform date and time synchronization";
        
        private string resource0506 = "Access permissions missing for selected folder.";
        
        private string resource0507 = "File(s) with the same name already exist in the destination folder.\r\nDo you want to" +
            " overwrite the existing file(s)?";
        
        private string resource0508 = "Selected file has invalid extension, please select a valid file for the selected " +
            "file type.";
        
        private string resource0509 = "Redox";
        
        private string resource0510 = "Selected results";
        
        private string resource0511 = "All displayed results";
        
        private string resource0512 = "Verification Criteria Unit";
        
        private string resource0513 = "Molar Mass [g/mol]";
        
        private string resource0514 = "Tab";
        
        private string resource0515 = "Comma";
        
        private string resource0516 = "Semicolon";
        
        private string resource0517 = "Delimiter";
        
        private string resource0518 = "Delimiter is limited to CSV export file type.";
        
        private string resource0519 = "Buff./Std. Lot No";
        
        public string Resource0001 {
            get {
                return this.resource0001;
            }
            set {
                this.resource0001 = value;
                this.OnPropertyChanged("Resource0001");
            }
        }
        
        public string Resource0002 {
            get {
                return this.resource0002;
            }
            set {
                this.resource0002 = value;
                this.OnPropertyChanged("Resource0002");
            }
        }
        
        public string Resource0003 {
            get {
                return this.resource0003;
            }
            set {
                this.resource0003 = value;
                this.OnPropertyChanged("Resource0003");
            }
        }
        
        public string Resource0004 {
            get {
                return this.resource0004;
            }
            set {
                this.resource0004 = value;
                this.OnPropertyChanged("Resource0004");
            }
        }
        
        public string Resource0005 {
            get {
                return this.resource0005;
            }
            set {
                this.resource0005 = value;
                this.OnPropertyChanged("Resource0005");
            }
        }
        
        public string Resource0006 {
            get {
                return this.resource0006;
            }
            set {
                this.resource0006 = value;
                this.OnPropertyChanged("Resource0006");
            }
        }
        
        public string Resource0007 {
            get {
                return this.resource0007;
            }
            set {
                this.resource0007 = value;
                this.OnPropertyChanged("Resource0007");
            }
        }
        
        public string Resource0008 {
            get {
                return this.resource0008;
            }
            set {
                this.resource0008 = value;
                this.OnPropertyChanged("Resource0008");
            }
        }
        
        public string Resource0009 {
            get {
                return this.resource0009;
            }
            set {
                this.resource0009 = value;
                this.OnPropertyChanged("Resource0009");
            }
        }
        
        public string Resource0010 {
            get {
                return this.resource0010;
            }
            set {
                this.resource0010 = value;
                this.OnPropertyChanged("Resource0010");
            }
        }
        
        public string Resource0011 {
            get {
                return this.resource0011;
            }
            set {
                this.resource0011 = value;
                this.OnPropertyChanged("Resource0011");
            }
        }
        
        public string Resource0012 {
            get {
                return this.resource0012;
            }
            set {
                this.resource0012 = value;
                this.OnPropertyChanged("Resource0012");
            }
        }
        
        public string Resource0013 {
            get {
                return this.resource0013;
            }
            set {
                this.resource0013 = value;
                this.OnPropertyChanged("Resource0013");
            }
        }
        
        public string Resource0014 {
            get {
                return this.resource0014;
            }
            set {
                this.resource0014 = value;
                this.OnPropertyChanged("Resource0014");
            }
        }
        
        public string Resource0015 {
            get {
                return this.resource0015;
            }
            set {
                this.resource0015 = value;
                this.OnPropertyChanged("Resource0015");
            }
        }
        
        public string Resource0016 {
            get {
                return this.resource0016;
            }
            set {
                this.resource0016 = value;
                this.OnPropertyChanged("Resource0016");
            }
        }
        
        public string Resource0017 {
            get {
                return this.resource0017;
            }
            set {
                this.resource0017 = value;
                this.OnPropertyChanged("Resource0017");
            }
        }
        
        public string Resource0018 {
            get {
                return this.resource0018;
            }
            set {
                this.resource0018 = value;
                this.OnPropertyChanged("Resource0018");
            }
        }
        
        public string Resource0019 {
            get {
                return this.resource0019;
            }
            set {
                this.resource0019 = value;
                this.OnPropertyChanged("Resource0019");
            }
        }
        
        public string Resource0020 {
            get {
                return this.resource0020;
            }
            set {
                this.resource0020 = value;
                this.OnPropertyChanged("Resource0020");
            }
        }
        
        public string Resource0021 {
            get {
                return this.resource0021;
            }
            set {
                this.resource0021 = value;
                this.OnPropertyChanged("Resource0021");
            }
        }
        
        public string Resource0022 {
            get {
                return this.resource0022;
            }
            set {
                this.resource0022 = value;
                this.OnPropertyChanged("Resource0022");
            }
        }
        
        public string Resource0023 {
            get {
                return this.resource0023;
            }
            set {
                this.resource0023 = value;
                this.OnPropertyChanged("Resource0023");
            }
        }
        
        public string Resource0024 {
            get {
                return this.resource0024;
            }
            set {
                this.resource0024 = value;
                this.OnPropertyChanged("Resource0024");
            }
        }
        
        public string Resource0025 {
            get {
                return this.resource0025;
            }
            set {
                this.resource0025 = value;
                this.OnPropertyChanged("Resource0025");
            }
        }
        
        public string Resource0026 {
            get {
                return this.resource0026;
            }
            set {
                this.resource0026 = value;
                this.OnPropertyChanged("Resource0026");
            }
        }
        
        public string Resource0027 {
            get {
                return this.resource0027;
            }
            set {
                this.resource0027 = value;
                this.OnPropertyChanged("Resource0027");
            }
        }
        
        public string Resource0028 {
            get {
                return this.resource0028;
            }
            set {
                this.resource0028 = value;
                this.OnPropertyChanged("Resource0028");
            }
        }
        
        public string Resource0029 {
            get {
                return this.resource0029;
            }
            set {
                this.resource0029 = value;
                this.OnPropertyChanged("Resource0029");
            }
        }
        
        public string Resource0030 {
            get {
                return this.resource0030;
            }
            set {
                this.resource0030 = value;
                this.OnPropertyChanged("Resource0030");
            }
        }
        
        public string Resource0031 {
            get {
                return this.resource0031;
            }
            set {
                this.resource0031 = value;
                this.OnPropertyChanged("Resource0031");
            }
        }
        
        public string Resource0032 {
            get {
                return this.resource0032;
            }
            set {
                this.resource0032 = value;
                this.OnPropertyChanged("Resource0032");
            }
        }
        
        public string Resource0033 {
            get {
                return this.resource0033;
            }
            set {
                this.resource0033 = value;
                this.OnPropertyChanged("Resource0033");
            }
        }
        
        public string Resource0034 {
            get {
                return this.resource0034;
            }
            set {
                this.resource0034 = value;
                this.OnPropertyChanged("Resource0034");
            }
        }
        
        public string Resource0035 {
            get {
                return this.resource0035;
            }
            set {
                this.resource0035 = value;
                this.OnPropertyChanged("Resource0035");
            }
        }
        
        public string Resource0036 {
            get {
                return this.resource0036;
            }
            set {
                this.resource0036 = value;
                this.OnPropertyChanged("Resource0036");
            }
        }
        
        public string Resource0037 {
            get {
                return this.resource0037;
            }
            set {
                this.resource0037 = value;
                this.OnPropertyChanged("Resource0037");
            }
        }
        
        public string Resource0038 {
            get {
                return this.resource0038;
            }
            set {
                this.resource0038 = value;
                this.OnPropertyChanged("Resource0038");
            }
        }
        
        public string Resource0039 {
            get {
                return this.resource0039;
            }
            set {
                this.resource0039 = value;
                this.OnPropertyChanged("Resource0039");
            }
        }
        
        public string Resource0040 {
            get {
                return this.resource0040;
            }
            set {
                this.resource0040 = value;
                this.OnPropertyChanged("Resource0040");
            }
        }
        
        public string Resource0041 {
            get {
                return this.resource0041;
            }
            set {
                this.resource0041 = value;
                this.OnPropertyChanged("Resource0041");
            }
        }
        
        public string Resource0042 {
            get {
                return this.resource0042;
            }
            set {
                this.resource0042 = value;
                this.OnPropertyChanged("Resource0042");
            }
        }
        
        public string Resource0043 {
            get {
                return this.resource0043;
            }
            set {
                this.resource0043 = value;
                this.OnPropertyChanged("Resource0043");
            }
        }
        
        public string Resource0044 {
            get {
                return this.resource0044;
            }
            set {
                this.resource0044 = value;
                this.OnPropertyChanged("Resource0044");
            }
        }
        
        public string Resource0045 {
            get {
                return this.resource0045;
            }
            set {
                this.resource0045 = value;
                this.OnPropertyChanged("Resource0045");
            }
        }
        
        public string Resource0046 {
            get {
                return this.resource0046;
            }
            set {
                this.resource0046 = value;
                this.OnPropertyChanged("Resource0046");
            }
        }
        
        public string Resource0047 {
            get {
                return this.resource0047;
            }
            set {
                this.resource0047 = value;
                this.OnPropertyChanged("Resource0047");
            }
        }
        
        public string Resource0048 {
            get {
                return this.resource0048;
            }
            set {
                this.resource0048 = value;
                this.OnPropertyChanged("Resource0048");
            }
        }
        
        public string Resource0049 {
            get {
                return this.resource0049;
            }
            set {
                this.resource0049 = value;
                this.OnPropertyChanged("Resource0049");
            }
        }
        
        public string Resource0050 {
            get {
                return this.resource0050;
            }
            set {
                this.resource0050 = value;
                this.OnPropertyChanged("Resource0050");
            }
        }
        
        public string Resource0051 {
            get {
                return this.resource0051;
            }
            set {
                this.resource0051 = value;
                this.OnPropertyChanged("Resource0051");
            }
        }
        
        public string Resource0052 {
            get {
                return this.resource0052;
            }
            set {
                this.resource0052 = value;
                this.OnPropertyChanged("Resource0052");
            }
        }
        
        public string Resource0053 {
            get {
                return this.resource0053;
            }
            set {
                this.resource0053 = value;
                this.OnPropertyChanged("Resource0053");
            }
        }
        
        public string Resource0054 {
            get {
                return this.resource0054;
            }
            set {
                this.resource0054 = value;
                this.OnPropertyChanged("Resource0054");
            }
        }
        
        public string Resource0055 {
            get {
                return this.resource0055;
            }
            set {
                this.resource0055 = value;
                this.OnPropertyChanged("Resource0055");
            }
        }
        
        public string Resource0056 {
            get {
                return this.resource0056;
            }
            set {
                this.resource0056 = value;
                this.OnPropertyChanged("Resource0056");
            }
        }
        
        public string Resource0057 {
            get {
                return this.resource0057;
            }
            set {
                this.resource0057 = value;
                this.OnPropertyChanged("Resource0057");
            }
        }
        
        public string Resource0058 {
            get {
                return this.resource0058;
            }
            set {
                this.resource0058 = value;
                this.OnPropertyChanged("Resource0058");
            }
        }
        
        public string Resource0059 {
            get {
                return this.resource0059;
            }
            set {
                this.resource0059 = value;
                this.OnPropertyChanged("Resource0059");
            }
        }
        
        public string Resource0060 {
            get {
                return this.resource0060;
            }
            set {
                this.resource0060 = value;
                this.OnPropertyChanged("Resource0060");
            }
        }
        
        public string Resource0061 {
            get {
                return this.resource0061;
            }
            set {
                this.resource0061 = value;
                this.OnPropertyChanged("Resource0061");
            }
        }
        
        public string Resource0062 {
            get {
                return this.resource0062;
            }
            set {
                this.resource0062 = value;
                this.OnPropertyChanged("Resource0062");
            }
        }
        
        public string Resource0063 {
            get {
                return this.resource0063;
            }
            set {
                this.resource0063 = value;
                this.OnPropertyChanged("Resource0063");
            }
        }
        
        public string Resource0064 {
            get {
                return this.resource0064;
            }
            set {
                this.resource0064 = value;
                this.OnPropertyChanged("Resource0064");
            }
        }
        
        public string Resource0065 {
            get {
                return this.resource0065;
            }
            set {
                this.resource0065 = value;
                this.OnPropertyChanged("Resource0065");
            }
        }
        
        public string Resource0066 {
            get {
                return this.resource0066;
            }
            set {
                this.resource0066 = value;
                this.OnPropertyChanged("Resource0066");
            }
        }
        
        public string Resource0067 {
            get {
                return this.resource0067;
            }
            set {
                this.resource0067 = value;
                this.OnPropertyChanged("Resource0067");
            }
        }
        
        public string Resource0068 {
            get {
                return this.resource0068;
            }
            set {
                this.resource0068 = value;
                this.OnPropertyChanged("Resource0068");
            }
        }
        
        public string Resource0069 {
            get {
                return this.resource0069;
            }
            set {
                this.resource0069 = value;
                this.OnPropertyChanged("Resource0069");
            }
        }
        
        public string Resource0070 {
            get {
                return this.resource0070;
            }
            set {
                this.resource0070 = value;
                this.OnPropertyChanged("Resource0070");
            }
        }
        
        public string Resource0071 {
            get {
                return this.resource0071;
            }
            set {
                this.resource0071 = value;
                this.OnPropertyChanged("Resource0071");
            }
        }
        
        public string Resource0072 {
            get {
                return this.resource0072;
            }
            set {
                this.resource0072 = value;
                this.OnPropertyChanged("Resource0072");
            }
        }
        
        public string Resource0073 {
            get {
                return this.resource0073;
            }
            set {
                this.resource0073 = value;
                this.OnPropertyChanged("Resource0073");
            }
        }
        
        public string Resource0074 {
            get {
                return this.resource0074;
            }
            set {
                this.resource0074 = value;
                this.OnPropertyChanged("Resource0074");
            }
        }
        
        public string Resource0075 {
            get {
                return this.resource0075;
            }
            set {
                this.resource0075 = value;
                this.OnPropertyChanged("Resource0075");
            }
        }
        
        public string Resource0076 {
            get {
                return this.resource0076;
            }
            set {
                this.resource0076 = value;
                this.OnPropertyChanged("Resource0076");
            }
        }
        
        public string Resource0077 {
            get {
                return this.resource0077;
            }
            set {
                this.resource0077 = value;
                this.OnPropertyChanged("Resource0077");
            }
        }
        
        public string Resource0078 {
            get {
                return this.resource0078;
            }
            set {
                this.resource0078 = value;
                this.OnPropertyChanged("Resource0078");
            }
        }
        
        public string Resource0079 {
            get {
                return this.resource0079;
            }
            set {
                this.resource0079 = value;
                this.OnPropertyChanged("Resource0079");
            }
        }
        
        public string Resource0080 {
            get {
                return this.resource0080;
            }
            set {
                this.resource0080 = value;
                this.OnPropertyChanged("Resource0080");
            }
        }
        
        public string Resource0081 {
            get {
                return this.resource0081;
            }
            set {
                this.resource0081 = value;
                this.OnPropertyChanged("Resource0081");
            }
        }
        
        public string Resource0082 {
            get {
                return this.resource0082;
            }
            set {
                this.resource0082 = value;
                this.OnPropertyChanged("Resource0082");
            }
        }
        
        public string Resource0083 {
            get {
                return this.resource0083;
            }
            set {
                this.resource0083 = value;
                this.OnPropertyChanged("Resource0083");
            }
        }
        
        public string Resource0084 {
            get {
                return this.resource0084;
            }
            set {
                this.resource0084 = value;
                this.OnPropertyChanged("Resource0084");
            }
        }
        
        public string Resource0085 {
            get {
                return this.resource0085;
            }
            set {
                this.resource0085 = value;
                this.OnPropertyChanged("Resource0085");
            }
        }
        
        public string Resource0086 {
            get {
                return this.resource0086;
            }
            set {
                this.resource0086 = value;
                this.OnPropertyChanged("Resource0086");
            }
        }
        
        public string Resource0087 {
            get {
                return this.resource0087;
            }
            set {
                this.resource0087 = value;
                this.OnPropertyChanged("Resource0087");
            }
        }
        
        public string Resource0088 {
            get {
                return this.resource0088;
            }
            set {
                this.resource0088 = value;
                this.OnPropertyChanged("Resource0088");
            }
        }
        
        public string Resource0089 {
            get {
                return this.resource0089;
            }
            set {
                this.resource0089 = value;
                this.OnPropertyChanged("Resource0089");
            }
        }
        
        public string Resource0090 {
            get {
                return this.resource0090;
            }
            set {
                this.resource0090 = value;
                this.OnPropertyChanged("Resource0090");
            }
        }
        
        public string Resource0091 {
            get {
                return this.resource0091;
            }
            set {
                this.resource0091 = value;
                this.OnPropertyChanged("Resource0091");
            }
        }
        
        public string Resource0092 {
            get {
                return this.resource0092;
            }
            set {
                this.resource0092 = value;
                this.OnPropertyChanged("Resource0092");
            }
        }
        
        public string Resource0093 {
            get {
                return this.resource0093;
            }
            set {
                this.resource0093 = value;
                this.OnPropertyChanged("Resource0093");
            }
        }
        
        public string Resource0094 {
            get {
                return this.resource0094;
            }
            set {
                this.resource0094 = value;
                this.OnPropertyChanged("Resource0094");
            }
        }
        
        public string Resource0095 {
            get {
                return this.resource0095;
            }
            set {
                this.resource0095 = value;
                this.OnPropertyChanged("Resource0095");
            }
        }
        
        public string Resource0096 {
            get {
                return this.resource0096;
            }
            set {
                this.resource0096 = value;
                this.OnPropertyChanged("Resource0096");
            }
        }
        
        public string Resource0097 {
            get {
                return this.resource0097;
            }
            set {
                this.resource0097 = value;
                this.OnPropertyChanged("Resource0097");
            }
        }
        
        public string Resource0098 {
            get {
                return this.resource0098;
            }
            set {
                this.resource0098 = value;
                this.OnPropertyChanged("Resource0098");
            }
        }
        
        public string Resource0099 {
            get {
                return this.resource0099;
            }
            set {
                this.resource0099 = value;
                this.OnPropertyChanged("Resource0099");
            }
        }
        
        public string Resource0100 {
            get {
                return this.resource0100;
            }
            set {
                this.resource0100 = value;
                this.OnPropertyChanged("Resource0100");
            }
        }
        
        public string Resource0101 {
            get {
                return this.resource0101;
            }
            set {
                this.resource0101 = value;
                this.OnPropertyChanged("Resource0101");
            }
        }
        
        public string Resource0102 {
            get {
                return this.resource0102;
            }
            set {
                this.resource0102 = value;
                this.OnPropertyChanged("Resource0102");
            }
        }
        
        public string Resource0103 {
            get {
                return this.resource0103;
            }
            set {
                this.resource0103 = value;
                this.OnPropertyChanged("Resource0103");
            }
        }
        
        public string Resource0104 {
            get {
                return this.resource0104;
            }
            set {
                this.resource0104 = value;
                this.OnPropertyChanged("Resource0104");
            }
        }
        
        public string Resource0105 {
            get {
                return this.resource0105;
            }
            set {
                this.resource0105 = value;
                this.OnPropertyChanged("Resource0105");
            }
        }
        
        public string Resource0106 {
            get {
                return this.resource0106;
            }
            set {
                this.resource0106 = value;
                this.OnPropertyChanged("Resource0106");
            }
        }
        
        public string Resource0107 {
            get {
                return this.resource0107;
            }
            set {
                this.resource0107 = value;
                this.OnPropertyChanged("Resource0107");
            }
        }
        
        public string Resource0108 {
            get {
                return this.resource0108;
            }
            set {
                this.resource0108 = value;
                this.OnPropertyChanged("Resource0108");
            }
        }
        
        public string Resource0109 {
            get {
                return this.resource0109;
            }
            set {
                this.resource0109 = value;
                this.OnPropertyChanged("Resource0109");
            }
        }
        
        public string Resource0110 {
            get {
                return this.resource0110;
            }
            set {
                this.resource0110 = value;
                this.OnPropertyChanged("Resource0110");
            }
        }
        
        public string Resource0111 {
            get {
                return this.resource0111;
            }
            set {
                this.resource0111 = value;
                this.OnPropertyChanged("Resource0111");
            }
        }
        
        public string Resource0112 {
            get {
                return this.resource0112;
            }
            set {
                this.resource0112 = value;
                this.OnPropertyChanged("Resource0112");
            }
        }
        
        public string Resource0113 {
            get {
                return this.resource0113;
            }
            set {
                this.resource0113 = value;
                this.OnPropertyChanged("Resource0113");
            }
        }
        
        public string Resource0114 {
            get {
                return this.resource0114;
            }
            set {
                this.resource0114 = value;
                this.OnPropertyChanged("Resource0114");
            }
        }
        
        public string Resource0115 {
            get {
                return this.resource0115;
            }
            set {
                this.resource0115 = value;
                this.OnPropertyChanged("Resource0115");
            }
        }
        
        public string Resource0116 {
            get {
                return this.resource0116;
            }
            set {
                this.resource0116 = value;
                this.OnPropertyChanged("Resource0116");
            }
        }
        
        public string Resource0117 {
            get {
                return this.resource0117;
            }
            set {
                this.resource0117 = value;
                this.OnPropertyChanged("Resource0117");
            }
        }
        
        public string Resource0118 {
            get {
                return this.resource0118;
            }
            set {
                this.resource0118 = value;
                this.OnPropertyChanged("Resource0118");
            }
        }
        
        public string Resource0119 {
            get {
                return this.resource0119;
            }
            set {
                this.resource0119 = value;
                this.OnPropertyChanged("Resource0119");
            }
        }
        
        public string Resource0120 {
            get {
                return this.resource0120;
            }
            set {
                this.resource0120 = value;
                this.OnPropertyChanged("Resource0120");
            }
        }
        
        public string Resource0121 {
            get {
                return this.resource0121;
            }
            set {
                this.resource0121 = value;
                this.OnPropertyChanged("Resource0121");
            }
        }
        
        public string Resource0122 {
            get {
                return this.resource0122;
            }
            set {
                this.resource0122 = value;
                this.OnPropertyChanged("Resource0122");
            }
        }
        
        public string Resource0123 {
            get {
                return this.resource0123;
            }
            set {
                this.resource0123 = value;
                this.OnPropertyChanged("Resource0123");
            }
        }
        
        public string Resource0124 {
            get {
                return this.resource0124;
            }
            set {
                this.resource0124 = value;
                this.OnPropertyChanged("Resource0124");
            }
        }
        
        public string Resource0125 {
            get {
                return this.resource0125;
            }
            set {
                this.resource0125 = value;
                this.OnPropertyChanged("Resource0125");
            }
        }
        
        public string Resource0126 {
            get {
                return this.resource0126;
            }
            set {
                this.resource0126 = value;
                this.OnPropertyChanged("Resource0126");
            }
        }
        
        public string Resource0127 {
            get {
                return this.resource0127;
            }
            set {
                this.resource0127 = value;
                this.OnPropertyChanged("Resource0127");
            }
        }
        
        public string Resource0128 {
            get {
                return this.resource0128;
            }
            set {
                this.resource0128 = value;
                this.OnPropertyChanged("Resource0128");
            }
        }
        
        public string Resource0129 {
            get {
                return this.resource0129;
            }
            set {
                this.resource0129 = value;
                this.OnPropertyChanged("Resource0129");
            }
        }
        
        public string Resource0130 {
            get {
                return this.resource0130;
            }
            set {
                this.resource0130 = value;
                this.OnPropertyChanged("Resource0130");
            }
        }
        
        public string Resource0131 {
            get {
                return this.resource0131;
            }
            set {
                this.resource0131 = value;
                this.OnPropertyChanged("Resource0131");
            }
        }
        
        public string Resource0132 {
            get {
                return this.resource0132;
            }
            set {
                this.resource0132 = value;
                this.OnPropertyChanged("Resource0132");
            }
        }
        
        public string Resource0133 {
            get {
                return this.resource0133;
            }
            set {
                this.resource0133 = value;
                this.OnPropertyChanged("Resource0133");
            }
        }
        
        public string Resource0134 {
            get {
                return this.resource0134;
            }
            set {
                this.resource0134 = value;
                this.OnPropertyChanged("Resource0134");
            }
        }
        
        public string Resource0135 {
            get {
                return this.resource0135;
            }
            set {
                this.resource0135 = value;
                this.OnPropertyChanged("Resource0135");
            }
        }
        
        public string Resource0136 {
            get {
                return this.resource0136;
            }
            set {
                this.resource0136 = value;
                this.OnPropertyChanged("Resource0136");
            }
        }
        
        public string Resource0137 {
            get {
                return this.resource0137;
            }
            set {
                this.resource0137 = value;
                this.OnPropertyChanged("Resource0137");
            }
        }
        
        public string Resource0138 {
            get {
                return this.resource0138;
            }
            set {
                this.resource0138 = value;
                this.OnPropertyChanged("Resource0138");
            }
        }
        
        public string Resource0139 {
            get {
                return this.resource0139;
            }
            set {
                this.resource0139 = value;
                this.OnPropertyChanged("Resource0139");
            }
        }
        
        public string Resource0140 {
            get {
                return this.resource0140;
            }
            set {
                this.resource0140 = value;
                this.OnPropertyChanged("Resource0140");
            }
        }
        
        public string Resource0141 {
            get {
                return this.resource0141;
            }
            set {
                this.resource0141 = value;
                this.OnPropertyChanged("Resource0141");
            }
        }
        
        public string Resource0142 {
            get {
                return this.resource0142;
            }
            set {
                this.resource0142 = value;
                this.OnPropertyChanged("Resource0142");
            }
        }
        
        public string Resource0143 {
            get {
                return this.resource0143;
            }
            set {
                this.resource0143 = value;
                this.OnPropertyChanged("Resource0143");
            }
        }
        
        public string Resource0144 {
            get {
                return this.resource0144;
            }
            set {
                this.resource0144 = value;
                this.OnPropertyChanged("Resource0144");
            }
        }
        
        public string Resource0145 {
            get {
                return this.resource0145;
            }
            set {
                this.resource0145 = value;
                this.OnPropertyChanged("Resource0145");
            }
        }
        
        public string Resource0146 {
            get {
                return this.resource0146;
            }
            set {
                this.resource0146 = value;
                this.OnPropertyChanged("Resource0146");
            }
        }
        
        public string Resource0147 {
            get {
                return this.resource0147;
            }
            set {
                this.resource0147 = value;
                this.OnPropertyChanged("Resource0147");
            }
        }
        
        public string Resource0148 {
            get {
                return this.resource0148;
            }
            set {
                this.resource0148 = value;
                this.OnPropertyChanged("Resource0148");
            }
        }
        
        public string Resource0149 {
            get {
                return this.resource0149;
            }
            set {
                this.resource0149 = value;
                this.OnPropertyChanged("Resource0149");
            }
        }
        
        public string Resource0150 {
            get {
                return this.resource0150;
            }
            set {
                this.resource0150 = value;
                this.OnPropertyChanged("Resource0150");
            }
        }
        
        public string Resource0151 {
            get {
                return this.resource0151;
            }
            set {
                this.resource0151 = value;
                this.OnPropertyChanged("Resource0151");
            }
        }
        
        public string Resource0152 {
            get {
                return this.resource0152;
            }
            set {
                this.resource0152 = value;
                this.OnPropertyChanged("Resource0152");
            }
        }
        
        public string Resource0153 {
            get {
                return this.resource0153;
            }
            set {
                this.resource0153 = value;
                this.OnPropertyChanged("Resource0153");
            }
        }
        
        public string Resource0154 {
            get {
                return this.resource0154;
            }
            set {
                this.resource0154 = value;
                this.OnPropertyChanged("Resource0154");
            }
        }
        
        public string Resource0155 {
            get {
                return this.resource0155;
            }
            set {
                this.resource0155 = value;
                this.OnPropertyChanged("Resource0155");
            }
        }
        
        public string Resource0156 {
            get {
                return this.resource0156;
            }
            set {
                this.resource0156 = value;
                this.OnPropertyChanged("Resource0156");
            }
        }
        
        public string Resource0157 {
            get {
                return this.resource0157;
            }
            set {
                this.resource0157 = value;
                this.OnPropertyChanged("Resource0157");
            }
        }
        
        public string Resource0158 {
            get {
                return this.resource0158;
            }
            set {
                this.resource0158 = value;
                this.OnPropertyChanged("Resource0158");
            }
        }
        
        public string Resource0159 {
            get {
                return this.resource0159;
            }
            set {
                this.resource0159 = value;
                this.OnPropertyChanged("Resource0159");
            }
        }
        
        public string Resource0160 {
            get {
                return this.resource0160;
            }
            set {
                this.resource0160 = value;
                this.OnPropertyChanged("Resource0160");
            }
        }
        
        public string Resource0161 {
            get {
                return this.resource0161;
            }
            set {
                this.resource0161 = value;
                this.OnPropertyChanged("Resource0161");
            }
        }
        
        public string Resource0162 {
            get {
                return this.resource0162;
            }
            set {
                this.resource0162 = value;
                this.OnPropertyChanged("Resource0162");
            }
        }
        
        public string Resource0163 {
            get {
                return this.resource0163;
            }
            set {
                this.resource0163 = value;
                this.OnPropertyChanged("Resource0163");
            }
        }
        
        public string Resource0164 {
            get {
                return this.resource0164;
            }
            set {
                this.resource0164 = value;
                this.OnPropertyChanged("Resource0164");
            }
        }
        
        public string Resource0165 {
            get {
                return this.resource0165;
            }
            set {
                this.resource0165 = value;
                this.OnPropertyChanged("Resource0165");
            }
        }
        
        public string Resource0166 {
            get {
                return this.resource0166;
            }
            set {
                this.resource0166 = value;
                this.OnPropertyChanged("Resource0166");
            }
        }
        
        public string Resource0167 {
            get {
                return this.resource0167;
            }
            set {
                this.resource0167 = value;
                this.OnPropertyChanged("Resource0167");
            }
        }
        
        public string Resource0168 {
            get {
                return this.resource0168;
            }
            set {
                this.resource0168 = value;
                this.OnPropertyChanged("Resource0168");
            }
        }
        
        public string Resource0169 {
            get {
                return this.resource0169;
            }
            set {
                this.resource0169 = value;
                this.OnPropertyChanged("Resource0169");
            }
        }
        
        public string Resource0170 {
            get {
                return this.resource0170;
            }
            set {
                this.resource0170 = value;
                this.OnPropertyChanged("Resource0170");
            }
        }
        
        public string Resource0171 {
            get {
                return this.resource0171;
            }
            set {
                this.resource0171 = value;
                this.OnPropertyChanged("Resource0171");
            }
        }
        
        public string Resource0172 {
            get {
                return this.resource0172;
            }
            set {
                this.resource0172 = value;
                this.OnPropertyChanged("Resource0172");
            }
        }
        
        public string Resource0173 {
            get {
                return this.resource0173;
            }
            set {
                this.resource0173 = value;
                this.OnPropertyChanged("Resource0173");
            }
        }
        
        public string Resource0174 {
            get {
                return this.resource0174;
            }
            set {
                this.resource0174 = value;
                this.OnPropertyChanged("Resource0174");
            }
        }
        
        public string Resource0175 {
            get {
                return this.resource0175;
            }
            set {
                this.resource0175 = value;
                this.OnPropertyChanged("Resource0175");
            }
        }
        
        public string Resource0176 {
            get {
                return this.resource0176;
            }
            set {
                this.resource0176 = value;
                this.OnPropertyChanged("Resource0176");
            }
        }
        
        public string Resource0177 {
            get {
                return this.resource0177;
            }
            set {
                this.resource0177 = value;
                this.OnPropertyChanged("Resource0177");
            }
        }
        
        public string Resource0178 {
            get {
                return this.resource0178;
            }
            set {
                this.resource0178 = value;
                this.OnPropertyChanged("Resource0178");
            }
        }
        
        public string Resource0179 {
            get {
                return this.resource0179;
            }
            set {
                this.resource0179 = value;
                this.OnPropertyChanged("Resource0179");
            }
        }
        
        public string Resource0180 {
            get {
                return this.resource0180;
            }
            set {
                this.resource0180 = value;
                this.OnPropertyChanged("Resource0180");
            }
        }
        
        public string Resource0181 {
            get {
                return this.resource0181;
            }
            set {
                this.resource0181 = value;
                this.OnPropertyChanged("Resource0181");
            }
        }
        
        public string Resource0182 {
            get {
                return this.resource0182;
            }
            set {
                this.resource0182 = value;
                this.OnPropertyChanged("Resource0182");
            }
        }
        
        public string Resource0183 {
            get {
                return this.resource0183;
            }
            set {
                this.resource0183 = value;
                this.OnPropertyChanged("Resource0183");
            }
        }
        
        public string Resource0184 {
            get {
                return this.resource0184;
            }
            set {
                this.resource0184 = value;
                this.OnPropertyChanged("Resource0184");
            }
        }
        
        public string Resource0185 {
            get {
                return this.resource0185;
            }
            set {
                this.resource0185 = value;
                this.OnPropertyChanged("Resource0185");
            }
        }
        
        public string Resource0186 {
            get {
                return this.resource0186;
            }
            set {
                this.resource0186 = value;
                this.OnPropertyChanged("Resource0186");
            }
        }
        
        public string Resource0187 {
            get {
                return this.resource0187;
            }
            set {
                this.resource0187 = value;
                this.OnPropertyChanged("Resource0187");
            }
        }
        
        public string Resource0188 {
            get {
                return this.resource0188;
            }
            set {
                this.resource0188 = value;
                this.OnPropertyChanged("Resource0188");
            }
        }
        
        public string Resource0189 {
            get {
                return this.resource0189;
            }
            set {
                this.resource0189 = value;
                this.OnPropertyChanged("Resource0189");
            }
        }
        
        public string Resource0190 {
            get {
                return this.resource0190;
            }
            set {
                this.resource0190 = value;
                this.OnPropertyChanged("Resource0190");
            }
        }
        
        public string Resource0191 {
            get {
                return this.resource0191;
            }
            set {
                this.resource0191 = value;
                this.OnPropertyChanged("Resource0191");
            }
        }
        
        public string Resource0192 {
            get {
                return this.resource0192;
            }
            set {
                this.resource0192 = value;
                this.OnPropertyChanged("Resource0192");
            }
        }
        
        public string Resource0193 {
            get {
                return this.resource0193;
            }
            set {
                this.resource0193 = value;
                this.OnPropertyChanged("Resource0193");
            }
        }
        
        public string Resource0194 {
            get {
                return this.resource0194;
            }
            set {
                this.resource0194 = value;
                this.OnPropertyChanged("Resource0194");
            }
        }
        
        public string Resource0195 {
            get {
                return this.resource0195;
            }
            set {
                this.resource0195 = value;
                this.OnPropertyChanged("Resource0195");
            }
        }
        
        public string Resource0196 {
            get {
                return this.resource0196;
            }
            set {
                this.resource0196 = value;
                this.OnPropertyChanged("Resource0196");
            }
        }
        
        public string Resource0197 {
            get {
                return this.resource0197;
            }
            set {
                this.resource0197 = value;
                this.OnPropertyChanged("Resource0197");
            }
        }
        
        public string Resource0198 {
            get {
                return this.resource0198;
            }
            set {
                this.resource0198 = value;
                this.OnPropertyChanged("Resource0198");
            }
        }
        
        public string Resource0199 {
            get {
                return this.resource0199;
            }
            set {
                this.resource0199 = value;
                this.OnPropertyChanged("Resource0199");
            }
        }
        
        public string Resource0200 {
            get {
                return this.resource0200;
            }
            set {
                this.resource0200 = value;
                this.OnPropertyChanged("Resource0200");
            }
        }
        
        public string Resource0201 {
            get {
                return this.resource0201;
            }
            set {
                this.resource0201 = value;
                this.OnPropertyChanged("Resource0201");
            }
        }
        
        public string Resource0202 {
            get {
                return this.resource0202;
            }
            set {
                this.resource0202 = value;
                this.OnPropertyChanged("Resource0202");
            }
        }
        
        public string Resource0203 {
            get {
                return this.resource0203;
            }
            set {
                this.resource0203 = value;
                this.OnPropertyChanged("Resource0203");
            }
        }
        
        public string Resource0204 {
            get {
                return this.resource0204;
            }
            set {
                this.resource0204 = value;
                this.OnPropertyChanged("Resource0204");
            }
        }
        
        public string Resource0205 {
            get {
                return this.resource0205;
            }
            set {
                this.resource0205 = value;
                this.OnPropertyChanged("Resource0205");
            }
        }
        
        public string Resource0206 {
            get {
                return this.resource0206;
            }
            set {
                this.resource0206 = value;
                this.OnPropertyChanged("Resource0206");
            }
        }
        
        public string Resource0207 {
            get {
                return this.resource0207;
            }
            set {
                this.resource0207 = value;
                this.OnPropertyChanged("Resource0207");
            }
        }
        
        public string Resource0208 {
            get {
                return this.resource0208;
            }
            set {
                this.resource0208 = value;
                this.OnPropertyChanged("Resource0208");
            }
        }
        
        public string Resource0209 {
            get {
                return this.resource0209;
            }
            set {
                this.resource0209 = value;
                this.OnPropertyChanged("Resource0209");
            }
        }
        
        public string Resource0210 {
            get {
                return this.resource0210;
            }
            set {
                this.resource0210 = value;
                this.OnPropertyChanged("Resource0210");
            }
        }
        
        public string Resource0211 {
            get {
                return this.resource0211;
            }
            set {
                this.resource0211 = value;
                this.OnPropertyChanged("Resource0211");
            }
        }
        
        public string Resource0212 {
            get {
                return this.resource0212;
            }
            set {
                this.resource0212 = value;
                this.OnPropertyChanged("Resource0212");
            }
        }
        
        public string Resource0213 {
            get {
                return this.resource0213;
            }
            set {
                this.resource0213 = value;
                this.OnPropertyChanged("Resource0213");
            }
        }
        
        public string Resource0214 {
            get {
                return this.resource0214;
            }
            set {
                this.resource0214 = value;
                this.OnPropertyChanged("Resource0214");
            }
        }
        
        public string Resource0215 {
            get {
                return this.resource0215;
            }
            set {
                this.resource0215 = value;
                this.OnPropertyChanged("Resource0215");
            }
        }
        
        public string Resource0216 {
            get {
                return this.resource0216;
            }
            set {
                this.resource0216 = value;
                this.OnPropertyChanged("Resource0216");
            }
        }
        
        public string Resource0217 {
            get {
                return this.resource0217;
            }
            set {
                this.resource0217 = value;
                this.OnPropertyChanged("Resource0217");
            }
        }
        
        public string Resource0218 {
            get {
                return this.resource0218;
            }
            set {
                this.resource0218 = value;
                this.OnPropertyChanged("Resource0218");
            }
        }
        
        public string Resource0219 {
            get {
                return this.resource0219;
            }
            set {
                this.resource0219 = value;
                this.OnPropertyChanged("Resource0219");
            }
        }
        
        public string Resource0220 {
            get {
                return this.resource0220;
            }
            set {
                this.resource0220 = value;
                this.OnPropertyChanged("Resource0220");
            }
        }
        
        public string Resource0221 {
            get {
                return this.resource0221;
            }
            set {
                this.resource0221 = value;
                this.OnPropertyChanged("Resource0221");
            }
        }
        
        public string Resource0222 {
            get {
                return this.resource0222;
            }
            set {
                this.resource0222 = value;
                this.OnPropertyChanged("Resource0222");
            }
        }
        
        public string Resource0223 {
            get {
                return this.resource0223;
            }
            set {
                this.resource0223 = value;
                this.OnPropertyChanged("Resource0223");
            }
        }
        
        public string Resource0224 {
            get {
                return this.resource0224;
            }
            set {
                this.resource0224 = value;
                this.OnPropertyChanged("Resource0224");
            }
        }
        
        public string Resource0225 {
            get {
                return this.resource0225;
            }
            set {
                this.resource0225 = value;
                this.OnPropertyChanged("Resource0225");
            }
        }
        
        public string Resource0226 {
            get {
                return this.resource0226;
            }
            set {
                this.resource0226 = value;
                this.OnPropertyChanged("Resource0226");
            }
        }
        
        public string Resource0227 {
            get {
                return this.resource0227;
            }
            set {
                this.resource0227 = value;
                this.OnPropertyChanged("Resource0227");
            }
        }
        
        public string Resource0228 {
            get {
                return this.resource0228;
            }
            set {
                this.resource0228 = value;
                this.OnPropertyChanged("Resource0228");
            }
        }
        
        public string Resource0229 {
            get {
                return this.resource0229;
            }
            set {
                this.resource0229 = value;
                this.OnPropertyChanged("Resource0229");
            }
        }
        
        public string Resource0230 {
            get {
                return this.resource0230;
            }
            set {
                this.resource0230 = value;
                this.OnPropertyChanged("Resource0230");
            }
        }
        
        public string Resource0231 {
            get {
                return this.resource0231;
            }
            set {
                this.resource0231 = value;
                this.OnPropertyChanged("Resource0231");
            }
        }
        
        public string Resource0232 {
            get {
                return this.resource0232;
            }
            set {
                this.resource0232 = value;
                this.OnPropertyChanged("Resource0232");
            }
        }
        
        public string Resource0233 {
            get {
                return this.resource0233;
            }
            set {
                this.resource0233 = value;
                this.OnPropertyChanged("Resource0233");
            }
        }
        
        public string Resource0234 {
            get {
                return this.resource0234;
            }
            set {
                this.resource0234 = value;
                this.OnPropertyChanged("Resource0234");
            }
        }
        
        public string Resource0235 {
            get {
                return this.resource0235;
            }
            set {
                this.resource0235 = value;
                this.OnPropertyChanged("Resource0235");
            }
        }
        
        public string Resource0236 {
            get {
                return this.resource0236;
            }
            set {
                this.resource0236 = value;
                this.OnPropertyChanged("Resource0236");
            }
        }
        
        public string Resource0237 {
            get {
                return this.resource0237;
            }
            set {
                this.resource0237 = value;
                this.OnPropertyChanged("Resource0237");
            }
        }
        
        public string Resource0238 {
            get {
                return this.resource0238;
            }
            set {
                this.resource0238 = value;
                this.OnPropertyChanged("Resource0238");
            }
        }
        
        public string Resource0239 {
            get {
                return this.resource0239;
            }
            set {
                this.resource0239 = value;
                this.OnPropertyChanged("Resource0239");
            }
        }
        
        public string Resource0240 {
            get {
                return this.resource0240;
            }
            set {
                this.resource0240 = value;
                this.OnPropertyChanged("Resource0240");
            }
        }
        
        public string Resource0241 {
            get {
                return this.resource0241;
            }
            set {
                this.resource0241 = value;
                this.OnPropertyChanged("Resource0241");
            }
        }
        
        public string Resource0242 {
            get {
                return this.resource0242;
            }
            set {
                this.resource0242 = value;
                this.OnPropertyChanged("Resource0242");
            }
        }
        
        public string Resource0243 {
            get {
                return this.resource0243;
            }
            set {
                this.resource0243 = value;
                this.OnPropertyChanged("Resource0243");
            }
        }
        
        public string Resource0244 {
            get {
                return this.resource0244;
            }
            set {
                this.resource0244 = value;
                this.OnPropertyChanged("Resource0244");
            }
        }
        
        public string Resource0245 {
            get {
                return this.resource0245;
            }
            set {
                this.resource0245 = value;
                this.OnPropertyChanged("Resource0245");
            }
        }
        
        public string Resource0246 {
            get {
                return this.resource0246;
            }
            set {
                this.resource0246 = value;
                this.OnPropertyChanged("Resource0246");
            }
        }
        
        public string Resource0247 {
            get {
                return this.resource0247;
            }
            set {
                this.resource0247 = value;
                this.OnPropertyChanged("Resource0247");
            }
        }
        
        public string Resource0248 {
            get {
                return this.resource0248;
            }
            set {
                this.resource0248 = value;
                this.OnPropertyChanged("Resource0248");
            }
        }
        
        public string Resource0249 {
            get {
                return this.resource0249;
            }
            set {
                this.resource0249 = value;
                this.OnPropertyChanged("Resource0249");
            }
        }
        
        public string Resource0250 {
            get {
                return this.resource0250;
            }
            set {
                this.resource0250 = value;
                this.OnPropertyChanged("Resource0250");
            }
        }
        
        public string Resource0251 {
            get {
                return this.resource0251;
            }
            set {
                this.resource0251 = value;
                this.OnPropertyChanged("Resource0251");
            }
        }
        
        public string Resource0252 {
            get {
                return this.resource0252;
            }
            set {
                this.resource0252 = value;
                this.OnPropertyChanged("Resource0252");
            }
        }
        
        public string Resource0253 {
            get {
                return this.resource0253;
            }
            set {
                this.resource0253 = value;
                this.OnPropertyChanged("Resource0253");
            }
        }
        
        public string Resource0254 {
            get {
                return this.resource0254;
            }
            set {
                this.resource0254 = value;
                this.OnPropertyChanged("Resource0254");
            }
        }
        
        public string Resource0255 {
            get {
                return this.resource0255;
            }
            set {
                this.resource0255 = value;
                this.OnPropertyChanged("Resource0255");
            }
        }
        
        public string Resource0256 {
            get {
                return this.resource0256;
            }
            set {
                this.resource0256 = value;
                this.OnPropertyChanged("Resource0256");
            }
        }
        
        public string Resource0257 {
            get {
                return this.resource0257;
            }
            set {
                this.resource0257 = value;
                this.OnPropertyChanged("Resource0257");
            }
        }
        
        public string Resource0258 {
            get {
                return this.resource0258;
            }
            set {
                this.resource0258 = value;
                this.OnPropertyChanged("Resource0258");
            }
        }
        
        public string Resource0259 {
            get {
                return this.resource0259;
            }
            set {
                this.resource0259 = value;
                this.OnPropertyChanged("Resource0259");
            }
        }
        
        public string Resource0260 {
            get {
                return this.resource0260;
            }
            set {
                this.resource0260 = value;
                this.OnPropertyChanged("Resource0260");
            }
        }
        
        public string Resource0261 {
            get {
                return this.resource0261;
            }
            set {
                this.resource0261 = value;
                this.OnPropertyChanged("Resource0261");
            }
        }
        
        public string Resource0262 {
            get {
                return this.resource0262;
            }
            set {
                this.resource0262 = value;
                this.OnPropertyChanged("Resource0262");
            }
        }
        
        public string Resource0263 {
            get {
                return this.resource0263;
            }
            set {
                this.resource0263 = value;
                this.OnPropertyChanged("Resource0263");
            }
        }
        
        public string Resource0264 {
            get {
                return this.resource0264;
            }
            set {
                this.resource0264 = value;
                this.OnPropertyChanged("Resource0264");
            }
        }
        
        public string Resource0265 {
            get {
                return this.resource0265;
            }
            set {
                this.resource0265 = value;
                this.OnPropertyChanged("Resource0265");
            }
        }
        
        public string Resource0266 {
            get {
                return this.resource0266;
            }
            set {
                this.resource0266 = value;
                this.OnPropertyChanged("Resource0266");
            }
        }
        
        public string Resource0267 {
            get {
                return this.resource0267;
            }
            set {
                this.resource0267 = value;
                this.OnPropertyChanged("Resource0267");
            }
        }
        
        public string Resource0268 {
            get {
                return this.resource0268;
            }
            set {
                this.resource0268 = value;
                this.OnPropertyChanged("Resource0268");
            }
        }
        
        public string Resource0269 {
            get {
                return this.resource0269;
            }
            set {
                this.resource0269 = value;
                this.OnPropertyChanged("Resource0269");
            }
        }
        
        public string Resource0270 {
            get {
                return this.resource0270;
            }
            set {
                this.resource0270 = value;
                this.OnPropertyChanged("Resource0270");
            }
        }
        
        public string Resource0271 {
            get {
                return this.resource0271;
            }
            set {
                this.resource0271 = value;
                this.OnPropertyChanged("Resource0271");
            }
        }
        
        public string Resource0272 {
            get {
                return this.resource0272;
            }
            set {
                this.resource0272 = value;
                this.OnPropertyChanged("Resource0272");
            }
        }
        
        public string Resource0273 {
            get {
                return this.resource0273;
            }
            set {
                this.resource0273 = value;
                this.OnPropertyChanged("Resource0273");
            }
        }
        
        public string Resource0274 {
            get {
                return this.resource0274;
            }
            set {
                this.resource0274 = value;
                this.OnPropertyChanged("Resource0274");
            }
        }
        
        public string Resource0275 {
            get {
                return this.resource0275;
            }
            set {
                this.resource0275 = value;
                this.OnPropertyChanged("Resource0275");
            }
        }
        
        public string Resource0276 {
            get {
                return this.resource0276;
            }
            set {
                this.resource0276 = value;
                this.OnPropertyChanged("Resource0276");
            }
        }
        
        public string Resource0277 {
            get {
                return this.resource0277;
            }
            set {
                this.resource0277 = value;
                this.OnPropertyChanged("Resource0277");
            }
        }
        
        public string Resource0278 {
            get {
                return this.resource0278;
            }
            set {
                this.resource0278 = value;
                this.OnPropertyChanged("Resource0278");
            }
        }
        
        public string Resource0279 {
            get {
                return this.resource0279;
            }
            set {
                this.resource0279 = value;
                this.OnPropertyChanged("Resource0279");
            }
        }
        
        public string Resource0280 {
            get {
                return this.resource0280;
            }
            set {
                this.resource0280 = value;
                this.OnPropertyChanged("Resource0280");
            }
        }
        
        public string Resource0281 {
            get {
                return this.resource0281;
            }
            set {
                this.resource0281 = value;
                this.OnPropertyChanged("Resource0281");
            }
        }
        
        public string Resource0282 {
            get {
                return this.resource0282;
            }
            set {
                this.resource0282 = value;
                this.OnPropertyChanged("Resource0282");
            }
        }
        
        public string Resource0283 {
            get {
                return this.resource0283;
            }
            set {
                this.resource0283 = value;
                this.OnPropertyChanged("Resource0283");
            }
        }
        
        public string Resource0284 {
            get {
                return this.resource0284;
            }
            set {
                this.resource0284 = value;
                this.OnPropertyChanged("Resource0284");
            }
        }
        
        public string Resource0285 {
            get {
                return this.resource0285;
            }
            set {
                this.resource0285 = value;
                this.OnPropertyChanged("Resource0285");
            }
        }
        
        public string Resource0286 {
            get {
                return this.resource0286;
            }
            set {
                this.resource0286 = value;
                this.OnPropertyChanged("Resource0286");
            }
        }
        
        public string Resource0287 {
            get {
                return this.resource0287;
            }
            set {
                this.resource0287 = value;
                this.OnPropertyChanged("Resource0287");
            }
        }
        
        public string Resource0288 {
            get {
                return this.resource0288;
            }
            set {
                this.resource0288 = value;
                this.OnPropertyChanged("Resource0288");
            }
        }
        
        public string Resource0289 {
            get {
                return this.resource0289;
            }
            set {
                this.resource0289 = value;
                this.OnPropertyChanged("Resource0289");
            }
        }
        
        public string Resource0290 {
            get {
                return this.resource0290;
            }
            set {
                this.resource0290 = value;
                this.OnPropertyChanged("Resource0290");
            }
        }
        
        public string Resource0291 {
            get {
                return this.resource0291;
            }
            set {
                this.resource0291 = value;
                this.OnPropertyChanged("Resource0291");
            }
        }
        
        public string Resource0292 {
            get {
                return this.resource0292;
            }
            set {
                this.resource0292 = value;
                this.OnPropertyChanged("Resource0292");
            }
        }
        
        public string Resource0293 {
            get {
                return this.resource0293;
            }
            set {
                this.resource0293 = value;
                this.OnPropertyChanged("Resource0293");
            }
        }
        
        public string Resource0294 {
            get {
                return this.resource0294;
            }
            set {
                this.resource0294 = value;
                this.OnPropertyChanged("Resource0294");
            }
        }
        
        public string Resource0295 {
            get {
                return this.resource0295;
            }
            set {
                this.resource0295 = value;
                this.OnPropertyChanged("Resource0295");
            }
        }
        
        public string Resource0296 {
            get {
                return this.resource0296;
            }
            set {
                this.resource0296 = value;
                this.OnPropertyChanged("Resource0296");
            }
        }
        
        public string Resource0297 {
            get {
                return this.resource0297;
            }
            set {
                this.resource0297 = value;
                this.OnPropertyChanged("Resource0297");
            }
        }
        
        public string Resource0298 {
            get {
                return this.resource0298;
            }
            set {
                this.resource0298 = value;
                this.OnPropertyChanged("Resource0298");
            }
        }
        
        public string Resource0299 {
            get {
                return this.resource0299;
            }
            set {
                this.resource0299 = value;
                this.OnPropertyChanged("Resource0299");
            }
        }
        
        public string Resource0300 {
            get {
                return this.resource0300;
            }
            set {
                this.resource0300 = value;
                this.OnPropertyChanged("Resource0300");
            }
        }
        
        public string Resource0301 {
            get {
                return this.resource0301;
            }
            set {
                this.resource0301 = value;
                this.OnPropertyChanged("Resource0301");
            }
        }
        
        public string Resource0302 {
            get {
                return this.resource0302;
            }
            set {
                this.resource0302 = value;
                this.OnPropertyChanged("Resource0302");
            }
        }
        
        public string Resource0303 {
            get {
                return this.resource0303;
            }
            set {
                this.resource0303 = value;
                this.OnPropertyChanged("Resource0303");
            }
        }
        
        public string Resource0304 {
            get {
                return this.resource0304;
            }
            set {
                this.resource0304 = value;
                this.OnPropertyChanged("Resource0304");
            }
        }
        
        public string Resource0305 {
            get {
                return this.resource0305;
            }
            set {
                this.resource0305 = value;
                this.OnPropertyChanged("Resource0305");
            }
        }
        
        public string Resource0306 {
            get {
                return this.resource0306;
            }
            set {
                this.resource0306 = value;
                this.OnPropertyChanged("Resource0306");
            }
        }
        
        public string Resource0307 {
            get {
                return this.resource0307;
            }
            set {
                this.resource0307 = value;
                this.OnPropertyChanged("Resource0307");
            }
        }
        
        public string Resource0308 {
            get {
                return this.resource0308;
            }
            set {
                this.resource0308 = value;
                this.OnPropertyChanged("Resource0308");
            }
        }
        
        public string Resource0309 {
            get {
                return this.resource0309;
            }
            set {
                this.resource0309 = value;
                this.OnPropertyChanged("Resource0309");
            }
        }
        
        public string Resource0310 {
            get {
                return this.resource0310;
            }
            set {
                this.resource0310 = value;
                this.OnPropertyChanged("Resource0310");
            }
        }
        
        public string Resource0311 {
            get {
                return this.resource0311;
            }
            set {
                this.resource0311 = value;
                this.OnPropertyChanged("Resource0311");
            }
        }
        
        public string Resource0312 {
            get {
                return this.resource0312;
            }
            set {
                this.resource0312 = value;
                this.OnPropertyChanged("Resource0312");
            }
        }
        
        public string Resource0313 {
            get {
                return this.resource0313;
            }
            set {
                this.resource0313 = value;
                this.OnPropertyChanged("Resource0313");
            }
        }
        
        public string Resource0314 {
            get {
                return this.resource0314;
            }
            set {
                this.resource0314 = value;
                this.OnPropertyChanged("Resource0314");
            }
        }
        
        public string Resource0315 {
            get {
                return this.resource0315;
            }
            set {
                this.resource0315 = value;
                this.OnPropertyChanged("Resource0315");
            }
        }
        
        public string Resource0316 {
            get {
                return this.resource0316;
            }
            set {
                this.resource0316 = value;
                this.OnPropertyChanged("Resource0316");
            }
        }
        
        public string Resource0317 {
            get {
                return this.resource0317;
            }
            set {
                this.resource0317 = value;
                this.OnPropertyChanged("Resource0317");
            }
        }
        
        public string Resource0318 {
            get {
                return this.resource0318;
            }
            set {
                this.resource0318 = value;
                this.OnPropertyChanged("Resource0318");
            }
        }
        
        public string Resource0319 {
            get {
                return this.resource0319;
            }
            set {
                this.resource0319 = value;
                this.OnPropertyChanged("Resource0319");
            }
        }
        
        public string Resource0320 {
            get {
                return this.resource0320;
            }
            set {
                this.resource0320 = value;
                this.OnPropertyChanged("Resource0320");
            }
        }
        
        public string Resource0321 {
            get {
                return this.resource0321;
            }
            set {
                this.resource0321 = value;
                this.OnPropertyChanged("Resource0321");
            }
        }
        
        public string Resource0322 {
            get {
                return this.resource0322;
            }
            set {
                this.resource0322 = value;
                this.OnPropertyChanged("Resource0322");
            }
        }
        
        public string Resource0323 {
            get {
                return this.resource0323;
            }
            set {
                this.resource0323 = value;
                this.OnPropertyChanged("Resource0323");
            }
        }
        
        public string Resource0324 {
            get {
                return this.resource0324;
            }
            set {
                this.resource0324 = value;
                this.OnPropertyChanged("Resource0324");
            }
        }
        
        public string Resource0325 {
            get {
                return this.resource0325;
            }
            set {
                this.resource0325 = value;
                this.OnPropertyChanged("Resource0325");
            }
        }
        
        public string Resource0326 {
            get {
                return this.resource0326;
            }
            set {
                this.resource0326 = value;
                this.OnPropertyChanged("Resource0326");
            }
        }
        
        public string Resource0327 {
            get {
                return this.resource0327;
            }
            set {
                this.resource0327 = value;
                this.OnPropertyChanged("Resource0327");
            }
        }
        
        public string Resource0328 {
            get {
                return this.resource0328;
            }
            set {
                this.resource0328 = value;
                this.OnPropertyChanged("Resource0328");
            }
        }
        
        public string Resource0329 {
            get {
                return this.resource0329;
            }
            set {
                this.resource0329 = value;
                this.OnPropertyChanged("Resource0329");
            }
        }
        
        public string Resource0330 {
            get {
                return this.resource0330;
            }
            set {
                this.resource0330 = value;
                this.OnPropertyChanged("Resource0330");
            }
        }
        
        public string Resource0331 {
            get {
                return this.resource0331;
            }
            set {
                this.resource0331 = value;
                this.OnPropertyChanged("Resource0331");
            }
        }
        
        public string Resource0332 {
            get {
                return this.resource0332;
            }
            set {
                this.resource0332 = value;
                this.OnPropertyChanged("Resource0332");
            }
        }
        
        public string Resource0333 {
            get {
                return this.resource0333;
            }
            set {
                this.resource0333 = value;
                this.OnPropertyChanged("Resource0333");
            }
        }
        
        public string Resource0334 {
            get {
                return this.resource0334;
            }
            set {
                this.resource0334 = value;
                this.OnPropertyChanged("Resource0334");
            }
        }
        
        public string Resource0335 {
            get {
                return this.resource0335;
            }
            set {
                this.resource0335 = value;
                this.OnPropertyChanged("Resource0335");
            }
        }
        
        public string Resource0336 {
            get {
                return this.resource0336;
            }
            set {
                this.resource0336 = value;
                this.OnPropertyChanged("Resource0336");
            }
        }
        
        public string Resource0337 {
            get {
                return this.resource0337;
            }
            set {
                this.resource0337 = value;
                this.OnPropertyChanged("Resource0337");
            }
        }
        
        public string Resource0338 {
            get {
                return this.resource0338;
            }
            set {
                this.resource0338 = value;
                this.OnPropertyChanged("Resource0338");
            }
        }
        
        public string Resource0339 {
            get {
                return this.resource0339;
            }
            set {
                this.resource0339 = value;
                this.OnPropertyChanged("Resource0339");
            }
        }
        
        public string Resource0340 {
            get {
                return this.resource0340;
            }
            set {
                this.resource0340 = value;
                this.OnPropertyChanged("Resource0340");
            }
        }
        
        public string Resource0341 {
            get {
                return this.resource0341;
            }
            set {
                this.resource0341 = value;
                this.OnPropertyChanged("Resource0341");
            }
        }
        
        public string Resource0342 {
            get {
                return this.resource0342;
            }
            set {
                this.resource0342 = value;
                this.OnPropertyChanged("Resource0342");
            }
        }
        
        public string Resource0343 {
            get {
                return this.resource0343;
            }
            set {
                this.resource0343 = value;
                this.OnPropertyChanged("Resource0343");
            }
        }
        
        public string Resource0344 {
            get {
                return this.resource0344;
            }
            set {
                this.resource0344 = value;
                this.OnPropertyChanged("Resource0344");
            }
        }
        
        public string Resource0345 {
            get {
                return this.resource0345;
            }
            set {
                this.resource0345 = value;
                this.OnPropertyChanged("Resource0345");
            }
        }
        
        public string Resource0346 {
            get {
                return this.resource0346;
            }
            set {
                this.resource0346 = value;
                this.OnPropertyChanged("Resource0346");
            }
        }
        
        public string Resource0347 {
            get {
                return this.resource0347;
            }
            set {
                this.resource0347 = value;
                this.OnPropertyChanged("Resource0347");
            }
        }
        
        public string Resource0348 {
            get {
                return this.resource0348;
            }
            set {
                this.resource0348 = value;
                this.OnPropertyChanged("Resource0348");
            }
        }
        
        public string Resource0349 {
            get {
                return this.resource0349;
            }
            set {
                this.resource0349 = value;
                this.OnPropertyChanged("Resource0349");
            }
        }
        
        public string Resource0350 {
            get {
                return this.resource0350;
            }
            set {
                this.resource0350 = value;
                this.OnPropertyChanged("Resource0350");
            }
        }
        
        public string Resource0351 {
            get {
                return this.resource0351;
            }
            set {
                this.resource0351 = value;
                this.OnPropertyChanged("Resource0351");
            }
        }
        
        public string Resource0352 {
            get {
                return this.resource0352;
            }
            set {
                this.resource0352 = value;
                this.OnPropertyChanged("Resource0352");
            }
        }
        
        public string Resource0353 {
            get {
                return this.resource0353;
            }
            set {
                this.resource0353 = value;
                this.OnPropertyChanged("Resource0353");
            }
        }
        
        public string Resource0354 {
            get {
                return this.resource0354;
            }
            set {
                this.resource0354 = value;
                this.OnPropertyChanged("Resource0354");
            }
        }
        
        public string Resource0355 {
            get {
                return this.resource0355;
            }
            set {
                this.resource0355 = value;
                this.OnPropertyChanged("Resource0355");
            }
        }
        
        public string Resource0356 {
            get {
                return this.resource0356;
            }
            set {
                this.resource0356 = value;
                this.OnPropertyChanged("Resource0356");
            }
        }
        
        public string Resource0357 {
            get {
                return this.resource0357;
            }
            set {
                this.resource0357 = value;
                this.OnPropertyChanged("Resource0357");
            }
        }
        
        public string Resource0358 {
            get {
                return this.resource0358;
            }
            set {
                this.resource0358 = value;
                this.OnPropertyChanged("Resource0358");
            }
        }
        
        public string Resource0359 {
            get {
                return this.resource0359;
            }
            set {
                this.resource0359 = value;
                this.OnPropertyChanged("Resource0359");
            }
        }
        
        public string Resource0360 {
            get {
                return this.resource0360;
            }
            set {
                this.resource0360 = value;
                this.OnPropertyChanged("Resource0360");
            }
        }
        
        public string Resource0361 {
            get {
                return this.resource0361;
            }
            set {
                this.resource0361 = value;
                this.OnPropertyChanged("Resource0361");
            }
        }
        
        public string Resource0362 {
            get {
                return this.resource0362;
            }
            set {
                this.resource0362 = value;
                this.OnPropertyChanged("Resource0362");
            }
        }
        
        public string Resource0363 {
            get {
                return this.resource0363;
            }
            set {
                this.resource0363 = value;
                this.OnPropertyChanged("Resource0363");
            }
        }
        
        public string Resource0364 {
            get {
                return this.resource0364;
            }
            set {
                this.resource0364 = value;
                this.OnPropertyChanged("Resource0364");
            }
        }
        
        public string Resource0365 {
            get {
                return this.resource0365;
            }
            set {
                this.resource0365 = value;
                this.OnPropertyChanged("Resource0365");
            }
        }
        
        public string Resource0366 {
            get {
                return this.resource0366;
            }
            set {
                this.resource0366 = value;
                this.OnPropertyChanged("Resource0366");
            }
        }
        
        public string Resource0367 {
            get {
                return this.resource0367;
            }
            set {
                this.resource0367 = value;
                this.OnPropertyChanged("Resource0367");
            }
        }
        
        public string Resource0368 {
            get {
                return this.resource0368;
            }
            set {
                this.resource0368 = value;
                this.OnPropertyChanged("Resource0368");
            }
        }
        
        public string Resource0369 {
            get {
                return this.resource0369;
            }
            set {
                this.resource0369 = value;
                this.OnPropertyChanged("Resource0369");
            }
        }
        
        public string Resource0370 {
            get {
                return this.resource0370;
            }
            set {
                this.resource0370 = value;
                this.OnPropertyChanged("Resource0370");
            }
        }
        
        public string Resource0371 {
            get {
                return this.resource0371;
            }
            set {
                this.resource0371 = value;
                this.OnPropertyChanged("Resource0371");
            }
        }
        
        public string Resource0372 {
            get {
                return this.resource0372;
            }
            set {
                this.resource0372 = value;
                this.OnPropertyChanged("Resource0372");
            }
        }
        
        public string Resource0373 {
            get {
                return this.resource0373;
            }
            set {
                this.resource0373 = value;
                this.OnPropertyChanged("Resource0373");
            }
        }
        
        public string Resource0374 {
            get {
                return this.resource0374;
            }
            set {
                this.resource0374 = value;
                this.OnPropertyChanged("Resource0374");
            }
        }
        
        public string Resource0375 {
            get {
                return this.resource0375;
            }
            set {
                this.resource0375 = value;
                this.OnPropertyChanged("Resource0375");
            }
        }
        
        public string Resource0376 {
            get {
                return this.resource0376;
            }
            set {
                this.resource0376 = value;
                this.OnPropertyChanged("Resource0376");
            }
        }
        
        public string Resource0377 {
            get {
                return this.resource0377;
            }
            set {
                this.resource0377 = value;
                this.OnPropertyChanged("Resource0377");
            }
        }
        
        public string Resource0378 {
            get {
                return this.resource0378;
            }
            set {
                this.resource0378 = value;
                this.OnPropertyChanged("Resource0378");
            }
        }
        
        public string Resource0379 {
            get {
                return this.resource0379;
            }
            set {
                this.resource0379 = value;
                this.OnPropertyChanged("Resource0379");
            }
        }
        
        public string Resource0380 {
            get {
                return this.resource0380;
            }
            set {
                this.resource0380 = value;
                this.OnPropertyChanged("Resource0380");
            }
        }
        
        public string Resource0381 {
            get {
                return this.resource0381;
            }
            set {
                this.resource0381 = value;
                this.OnPropertyChanged("Resource0381");
            }
        }
        
        public string Resource0382 {
            get {
                return this.resource0382;
            }
            set {
                this.resource0382 = value;
                this.OnPropertyChanged("Resource0382");
            }
        }
        
        public string Resource0383 {
            get {
                return this.resource0383;
            }
            set {
                this.resource0383 = value;
                this.OnPropertyChanged("Resource0383");
            }
        }
        
        public string Resource0384 {
            get {
                return this.resource0384;
            }
            set {
                this.resource0384 = value;
                this.OnPropertyChanged("Resource0384");
            }
        }
        
        public string Resource0385 {
            get {
                return this.resource0385;
            }
            set {
                this.resource0385 = value;
                this.OnPropertyChanged("Resource0385");
            }
        }
        
        public string Resource0386 {
            get {
                return this.resource0386;
            }
            set {
                this.resource0386 = value;
                this.OnPropertyChanged("Resource0386");
            }
        }
        
        public string Resource0387 {
            get {
                return this.resource0387;
            }
            set {
                this.resource0387 = value;
                this.OnPropertyChanged("Resource0387");
            }
        }
        
        public string Resource0388 {
            get {
                return this.resource0388;
            }
            set {
                this.resource0388 = value;
                this.OnPropertyChanged("Resource0388");
            }
        }
        
        public string Resource0389 {
            get {
                return this.resource0389;
            }
            set {
                this.resource0389 = value;
                this.OnPropertyChanged("Resource0389");
            }
        }
        
        public string Resource0390 {
            get {
                return this.resource0390;
            }
            set {
                this.resource0390 = value;
                this.OnPropertyChanged("Resource0390");
            }
        }
        
        public string Resource0391 {
            get {
                return this.resource0391;
            }
            set {
                this.resource0391 = value;
                this.OnPropertyChanged("Resource0391");
            }
        }
        
        public string Resource0392 {
            get {
                return this.resource0392;
            }
            set {
                this.resource0392 = value;
                this.OnPropertyChanged("Resource0392");
            }
        }
        
        public string Resource0393 {
            get {
                return this.resource0393;
            }
            set {
                this.resource0393 = value;
                this.OnPropertyChanged("Resource0393");
            }
        }
        
        public string Resource0394 {
            get {
                return this.resource0394;
            }
            set {
                this.resource0394 = value;
                this.OnPropertyChanged("Resource0394");
            }
        }
        
        public string Resource0395 {
            get {
                return this.resource0395;
            }
            set {
                this.resource0395 = value;
                this.OnPropertyChanged("Resource0395");
            }
        }
        
        public string Resource0396 {
            get {
                return this.resource0396;
            }
            set {
                this.resource0396 = value;
                this.OnPropertyChanged("Resource0396");
            }
        }
        
        public string Resource0397 {
            get {
                return this.resource0397;
            }
            set {
                this.resource0397 = value;
                this.OnPropertyChanged("Resource0397");
            }
        }
        
        public string Resource0398 {
            get {
                return this.resource0398;
            }
            set {
                this.resource0398 = value;
                this.OnPropertyChanged("Resource0398");
            }
        }
        
        public string Resource0399 {
            get {
                return this.resource0399;
            }
            set {
                this.resource0399 = value;
                this.OnPropertyChanged("Resource0399");
            }
        }
        
        public string Resource0400 {
            get {
                return this.resource0400;
            }
            set {
                this.resource0400 = value;
                this.OnPropertyChanged("Resource0400");
            }
        }
        
        public string Resource0401 {
            get {
                return this.resource0401;
            }
            set {
                this.resource0401 = value;
                this.OnPropertyChanged("Resource0401");
            }
        }
        
        public string Resource0402 {
            get {
                return this.resource0402;
            }
            set {
                this.resource0402 = value;
                this.OnPropertyChanged("Resource0402");
            }
        }
        
        public string Resource0403 {
            get {
                return this.resource0403;
            }
            set {
                this.resource0403 = value;
                this.OnPropertyChanged("Resource0403");
            }
        }
        
        public string Resource0404 {
            get {
                return this.resource0404;
            }
            set {
                this.resource0404 = value;
                this.OnPropertyChanged("Resource0404");
            }
        }
        
        public string Resource0405 {
            get {
                return this.resource0405;
            }
            set {
                this.resource0405 = value;
                this.OnPropertyChanged("Resource0405");
            }
        }
        
        public string Resource0406 {
            get {
                return this.resource0406;
            }
            set {
                this.resource0406 = value;
                this.OnPropertyChanged("Resource0406");
            }
        }
        
        public string Resource0407 {
            get {
                return this.resource0407;
            }
            set {
                this.resource0407 = value;
                this.OnPropertyChanged("Resource0407");
            }
        }
        
        public string Resource0408 {
            get {
                return this.resource0408;
            }
            set {
                this.resource0408 = value;
                this.OnPropertyChanged("Resource0408");
            }
        }
        
        public string Resource0409 {
            get {
                return this.resource0409;
            }
            set {
                this.resource0409 = value;
                this.OnPropertyChanged("Resource0409");
            }
        }
        
        public string Resource0410 {
            get {
                return this.resource0410;
            }
            set {
                this.resource0410 = value;
                this.OnPropertyChanged("Resource0410");
            }
        }
        
        public string Resource0411 {
            get {
                return this.resource0411;
            }
            set {
                this.resource0411 = value;
                this.OnPropertyChanged("Resource0411");
            }
        }
        
        public string Resource0412 {
            get {
                return this.resource0412;
            }
            set {
                this.resource0412 = value;
                this.OnPropertyChanged("Resource0412");
            }
        }
        
        public string Resource0413 {
            get {
                return this.resource0413;
            }
            set {
                this.resource0413 = value;
                this.OnPropertyChanged("Resource0413");
            }
        }
        
        public string Resource0414 {
            get {
                return this.resource0414;
            }
            set {
                this.resource0414 = value;
                this.OnPropertyChanged("Resource0414");
            }
        }
        
        public string Resource0415 {
            get {
                return this.resource0415;
            }
            set {
                this.resource0415 = value;
                this.OnPropertyChanged("Resource0415");
            }
        }
        
        public string Resource0416 {
            get {
                return this.resource0416;
            }
            set {
                this.resource0416 = value;
                this.OnPropertyChanged("Resource0416");
            }
        }
        
        public string Resource0417 {
            get {
                return this.resource0417;
            }
            set {
                this.resource0417 = value;
                this.OnPropertyChanged("Resource0417");
            }
        }
        
        public string Resource0418 {
            get {
                return this.resource0418;
            }
            set {
                this.resource0418 = value;
                this.OnPropertyChanged("Resource0418");
            }
        }
        
        public string Resource0419 {
            get {
                return this.resource0419;
            }
            set {
                this.resource0419 = value;
                this.OnPropertyChanged("Resource0419");
            }
        }
        
        public string Resource0420 {
            get {
                return this.resource0420;
            }
            set {
                this.resource0420 = value;
                this.OnPropertyChanged("Resource0420");
            }
        }
        
        public string Resource0421 {
            get {
                return this.resource0421;
            }
            set {
                this.resource0421 = value;
                this.OnPropertyChanged("Resource0421");
            }
        }
        
        public string Resource0422 {
            get {
                return this.resource0422;
            }
            set {
                this.resource0422 = value;
                this.OnPropertyChanged("Resource0422");
            }
        }
        
        public string Resource0423 {
            get {
                return this.resource0423;
            }
            set {
                this.resource0423 = value;
                this.OnPropertyChanged("Resource0423");
            }
        }
        
        public string Resource0424 {
            get {
                return this.resource0424;
            }
            set {
                this.resource0424 = value;
                this.OnPropertyChanged("Resource0424");
            }
        }
        
        public string Resource0425 {
            get {
                return this.resource0425;
            }
            set {
                this.resource0425 = value;
                this.OnPropertyChanged("Resource0425");
            }
        }
        
        public string Resource0426 {
            get {
                return this.resource0426;
            }
            set {
                this.resource0426 = value;
                this.OnPropertyChanged("Resource0426");
            }
        }
        
        public string Resource0427 {
            get {
                return this.resource0427;
            }
            set {
                this.resource0427 = value;
                this.OnPropertyChanged("Resource0427");
            }
        }
        
        public string Resource0428 {
            get {
                return this.resource0428;
            }
            set {
                this.resource0428 = value;
                this.OnPropertyChanged("Resource0428");
            }
        }
        
        public string Resource0429 {
            get {
                return this.resource0429;
            }
            set {
                this.resource0429 = value;
                this.OnPropertyChanged("Resource0429");
            }
        }
        
        public string Resource0430 {
            get {
                return this.resource0430;
            }
            set {
                this.resource0430 = value;
                this.OnPropertyChanged("Resource0430");
            }
        }
        
        public string Resource0431 {
            get {
                return this.resource0431;
            }
            set {
                this.resource0431 = value;
                this.OnPropertyChanged("Resource0431");
            }
        }
        
        public string Resource0432 {
            get {
                return this.resource0432;
            }
            set {
                this.resource0432 = value;
                this.OnPropertyChanged("Resource0432");
            }
        }
        
        public string Resource0433 {
            get {
                return this.resource0433;
            }
            set {
                this.resource0433 = value;
                this.OnPropertyChanged("Resource0433");
            }
        }
        
        public string Resource0434 {
            get {
                return this.resource0434;
            }
            set {
                this.resource0434 = value;
                this.OnPropertyChanged("Resource0434");
            }
        }
        
        public string Resource0435 {
            get {
                return this.resource0435;
            }
            set {
                this.resource0435 = value;
                this.OnPropertyChanged("Resource0435");
            }
        }
        
        public string Resource0436 {
            get {
                return this.resource0436;
            }
            set {
                this.resource0436 = value;
                this.OnPropertyChanged("Resource0436");
            }
        }
        
        public string Resource0437 {
            get {
                return this.resource0437;
            }
            set {
                this.resource0437 = value;
                this.OnPropertyChanged("Resource0437");
            }
        }
        
        public string Resource0438 {
            get {
                return this.resource0438;
            }
            set {
                this.resource0438 = value;
                this.OnPropertyChanged("Resource0438");
            }
        }
        
        public string Resource0439 {
            get {
                return this.resource0439;
            }
            set {
                this.resource0439 = value;
                this.OnPropertyChanged("Resource0439");
            }
        }
        
        public string Resource0440 {
            get {
                return this.resource0440;
            }
            set {
                this.resource0440 = value;
                this.OnPropertyChanged("Resource0440");
            }
        }
        
        public string Resource0441 {
            get {
                return this.resource0441;
            }
            set {
                this.resource0441 = value;
                this.OnPropertyChanged("Resource0441");
            }
        }
        
        public string Resource0442 {
            get {
                return this.resource0442;
            }
            set {
                this.resource0442 = value;
                this.OnPropertyChanged("Resource0442");
            }
        }
        
        public string Resource0443 {
            get {
                return this.resource0443;
            }
            set {
                this.resource0443 = value;
                this.OnPropertyChanged("Resource0443");
            }
        }
        
        public string Resource0444 {
            get {
                return this.resource0444;
            }
            set {
                this.resource0444 = value;
                this.OnPropertyChanged("Resource0444");
            }
        }
        
        public string Resource0445 {
            get {
                return this.resource0445;
            }
            set {
                this.resource0445 = value;
                this.OnPropertyChanged("Resource0445");
            }
        }
        
        public string Resource0446 {
            get {
                return this.resource0446;
            }
            set {
                this.resource0446 = value;
                this.OnPropertyChanged("Resource0446");
            }
        }
        
        public string Resource0447 {
            get {
                return this.resource0447;
            }
            set {
                this.resource0447 = value;
                this.OnPropertyChanged("Resource0447");
            }
        }
        
        public string Resource0448 {
            get {
                return this.resource0448;
            }
            set {
                this.resource0448 = value;
                this.OnPropertyChanged("Resource0448");
            }
        }
        
        public string Resource0449 {
            get {
                return this.resource0449;
            }
            set {
                this.resource0449 = value;
                this.OnPropertyChanged("Resource0449");
            }
        }
        
        public string Resource0450 {
            get {
                return this.resource0450;
            }
            set {
                this.resource0450 = value;
                this.OnPropertyChanged("Resource0450");
            }
        }
        
        public string Resource0451 {
            get {
                return this.resource0451;
            }
            set {
                this.resource0451 = value;
                this.OnPropertyChanged("Resource0451");
            }
        }
        
        public string Resource0452 {
            get {
                return this.resource0452;
            }
            set {
                this.resource0452 = value;
                this.OnPropertyChanged("Resource0452");
            }
        }
        
        public string Resource0453 {
            get {
                return this.resource0453;
            }
            set {
                this.resource0453 = value;
                this.OnPropertyChanged("Resource0453");
            }
        }
        
        public string Resource0454 {
            get {
                return this.resource0454;
            }
            set {
                this.resource0454 = value;
                this.OnPropertyChanged("Resource0454");
            }
        }
        
        public string Resource0455 {
            get {
                return this.resource0455;
            }
            set {
                this.resource0455 = value;
                this.OnPropertyChanged("Resource0455");
            }
        }
        
        public string Resource0456 {
            get {
                return this.resource0456;
            }
            set {
                this.resource0456 = value;
                this.OnPropertyChanged("Resource0456");
            }
        }
        
        public string Resource0457 {
            get {
                return this.resource0457;
            }
            set {
                this.resource0457 = value;
                this.OnPropertyChanged("Resource0457");
            }
        }
        
        public string Resource0458 {
            get {
                return this.resource0458;
            }
            set {
                this.resource0458 = value;
                this.OnPropertyChanged("Resource0458");
            }
        }
        
        public string Resource0459 {
            get {
                return this.resource0459;
            }
            set {
                this.resource0459 = value;
                this.OnPropertyChanged("Resource0459");
            }
        }
        
        public string Resource0460 {
            get {
                return this.resource0460;
            }
            set {
                this.resource0460 = value;
                this.OnPropertyChanged("Resource0460");
            }
        }
        
        public string Resource0461 {
            get {
                return this.resource0461;
            }
            set {
                this.resource0461 = value;
                this.OnPropertyChanged("Resource0461");
            }
        }
        
        public string Resource0462 {
            get {
                return this.resource0462;
            }
            set {
                this.resource0462 = value;
                this.OnPropertyChanged("Resource0462");
            }
        }
        
        public string Resource0463 {
            get {
                return this.resource0463;
            }
            set {
                this.resource0463 = value;
                this.OnPropertyChanged("Resource0463");
            }
        }
        
        public string Resource0464 {
            get {
                return this.resource0464;
            }
            set {
                this.resource0464 = value;
                this.OnPropertyChanged("Resource0464");
            }
        }
        
        public string Resource0465 {
            get {
                return this.resource0465;
            }
            set {
                this.resource0465 = value;
                this.OnPropertyChanged("Resource0465");
            }
        }
        
        public string Resource0466 {
            get {
                return this.resource0466;
            }
            set {
                this.resource0466 = value;
                this.OnPropertyChanged("Resource0466");
            }
        }
        
        public string Resource0467 {
            get {
                return this.resource0467;
            }
            set {
                this.resource0467 = value;
                this.OnPropertyChanged("Resource0467");
            }
        }
        
        public string Resource0468 {
            get {
                return this.resource0468;
            }
            set {
                this.resource0468 = value;
                this.OnPropertyChanged("Resource0468");
            }
        }
        
        public string Resource0469 {
            get {
                return this.resource0469;
            }
            set {
                this.resource0469 = value;
                this.OnPropertyChanged("Resource0469");
            }
        }
        
        public string Resource0470 {
            get {
                return this.resource0470;
            }
            set {
                this.resource0470 = value;
                this.OnPropertyChanged("Resource0470");
            }
        }
        
        public string Resource0471 {
            get {
                return this.resource0471;
            }
            set {
                this.resource0471 = value;
                this.OnPropertyChanged("Resource0471");
            }
        }
        
        public string Resource0472 {
            get {
                return this.resource0472;
            }
            set {
                this.resource0472 = value;
                this.OnPropertyChanged("Resource0472");
            }
        }
        
        public string Resource0473 {
            get {
                return this.resource0473;
            }
            set {
                this.resource0473 = value;
                this.OnPropertyChanged("Resource0473");
            }
        }
        
        public string Resource0474 {
            get {
                return this.resource0474;
            }
            set {
                this.resource0474 = value;
                this.OnPropertyChanged("Resource0474");
            }
        }
        
        public string Resource0475 {
            get {
                return this.resource0475;
            }
            set {
                this.resource0475 = value;
                this.OnPropertyChanged("Resource0475");
            }
        }
        
        public string Resource0476 {
            get {
                return this.resource0476;
            }
            set {
                this.resource0476 = value;
                this.OnPropertyChanged("Resource0476");
            }
        }
        
        public string Resource0477 {
            get {
                return this.resource0477;
            }
            set {
                this.resource0477 = value;
                this.OnPropertyChanged("Resource0477");
            }
        }
        
        public string Resource0478 {
            get {
                return this.resource0478;
            }
            set {
                this.resource0478 = value;
                this.OnPropertyChanged("Resource0478");
            }
        }
        
        public string Resource0479 {
            get {
                return this.resource0479;
            }
            set {
                this.resource0479 = value;
                this.OnPropertyChanged("Resource0479");
            }
        }
        
        public string Resource0480 {
            get {
                return this.resource0480;
            }
            set {
                this.resource0480 = value;
                this.OnPropertyChanged("Resource0480");
            }
        }
        
        public string Resource0481 {
            get {
                return this.resource0481;
            }
            set {
                this.resource0481 = value;
                this.OnPropertyChanged("Resource0481");
            }
        }
        
        public string Resource0482 {
            get {
                return this.resource0482;
            }
            set {
                this.resource0482 = value;
                this.OnPropertyChanged("Resource0482");
            }
        }
        
        public string Resource0483 {
            get {
                return this.resource0483;
            }
            set {
                this.resource0483 = value;
                this.OnPropertyChanged("Resource0483");
            }
        }
        
        public string Resource0484 {
            get {
                return this.resource0484;
            }
            set {
                this.resource0484 = value;
                this.OnPropertyChanged("Resource0484");
            }
        }
        
        public string Resource0485 {
            get {
                return this.resource0485;
            }
            set {
                this.resource0485 = value;
                this.OnPropertyChanged("Resource0485");
            }
        }
        
        public string Resource0486 {
            get {
                return this.resource0486;
            }
            set {
                this.resource0486 = value;
                this.OnPropertyChanged("Resource0486");
            }
        }
        
        public string Resource0487 {
            get {
                return this.resource0487;
            }
            set {
                this.resource0487 = value;
                this.OnPropertyChanged("Resource0487");
            }
        }
        
        public string Resource0488 {
            get {
                return this.resource0488;
            }
            set {
                this.resource0488 = value;
                this.OnPropertyChanged("Resource0488");
            }
        }
        
        public string Resource0489 {
            get {
                return this.resource0489;
            }
            set {
                this.resource0489 = value;
                this.OnPropertyChanged("Resource0489");
            }
        }
        
        public string Resource0490 {
            get {
                return this.resource0490;
            }
            set {
                this.resource0490 = value;
                this.OnPropertyChanged("Resource0490");
            }
        }
        
        public string Resource0491 {
            get {
                return this.resource0491;
            }
            set {
                this.resource0491 = value;
                this.OnPropertyChanged("Resource0491");
            }
        }
        
        public string Resource0492 {
            get {
                return this.resource0492;
            }
            set {
                this.resource0492 = value;
                this.OnPropertyChanged("Resource0492");
            }
        }
        
        public string Resource0493 {
            get {
                return this.resource0493;
            }
            set {
                this.resource0493 = value;
                this.OnPropertyChanged("Resource0493");
            }
        }
        
        public string Resource0494 {
            get {
                return this.resource0494;
            }
            set {
                this.resource0494 = value;
                this.OnPropertyChanged("Resource0494");
            }
        }
        
        public string Resource0495 {
            get {
                return this.resource0495;
            }
            set {
                this.resource0495 = value;
                this.OnPropertyChanged("Resource0495");
            }
        }
        
        public string Resource0496 {
            get {
                return this.resource0496;
            }
            set {
                this.resource0496 = value;
                this.OnPropertyChanged("Resource0496");
            }
        }
        
        public string Resource0497 {
            get {
                return this.resource0497;
            }
            set {
                this.resource0497 = value;
                this.OnPropertyChanged("Resource0497");
            }
        }
        
        public string Resource0498 {
            get {
                return this.resource0498;
            }
            set {
                this.resource0498 = value;
                this.OnPropertyChanged("Resource0498");
            }
        }
        
        public string Resource0499 {
            get {
                return this.resource0499;
            }
            set {
                this.resource0499 = value;
                this.OnPropertyChanged("Resource0499");
            }
        }
        
        public string Resource0500 {
            get {
                return this.resource0500;
            }
            set {
                this.resource0500 = value;
                this.OnPropertyChanged("Resource0500");
            }
        }
        
        public string Resource0501 {
            get {
                return this.resource0501;
            }
            set {
                this.resource0501 = value;
                this.OnPropertyChanged("Resource0501");
            }
        }
        
        public string Resource0502 {
            get {
                return this.resource0502;
            }
            set {
                this.resource0502 = value;
                this.OnPropertyChanged("Resource0502");
            }
        }
        
        public string Resource0503 {
            get {
                return this.resource0503;
            }
            set {
                this.resource0503 = value;
                this.OnPropertyChanged("Resource0503");
            }
        }
        
        public string Resource0504 {
            get {
                return this.resource0504;
            }
            set {
                this.resource0504 = value;
                this.OnPropertyChanged("Resource0504");
            }
        }
        
        public string Resource0505 {
            get {
                return this.resource0505;
            }
            set {
                this.resource0505 = value;
                this.OnPropertyChanged("Resource0505");
            }
        }
        
        public string Resource0506 {
            get {
                return this.resource0506;
            }
            set {
                this.resource0506 = value;
                this.OnPropertyChanged("Resource0506");
            }
        }
        
        public string Resource0507 {
            get {
                return this.resource0507;
            }
            set {
                this.resource0507 = value;
                this.OnPropertyChanged("Resource0507");
            }
        }
        
        public string Resource0508 {
            get {
                return this.resource0508;
            }
            set {
                this.resource0508 = value;
                this.OnPropertyChanged("Resource0508");
            }
        }
        
        public string Resource0509 {
            get {
                return this.resource0509;
            }
            set {
                this.resource0509 = value;
                this.OnPropertyChanged("Resource0509");
            }
        }
        
        public string Resource0510 {
            get {
                return this.resource0510;
            }
            set {
                this.resource0510 = value;
                this.OnPropertyChanged("Resource0510");
            }
        }
        
        public string Resource0511 {
            get {
                return this.resource0511;
            }
            set {
                this.resource0511 = value;
                this.OnPropertyChanged("Resource0511");
            }
        }
        
        public string Resource0512 {
            get {
                return this.resource0512;
            }
            set {
                this.resource0512 = value;
                this.OnPropertyChanged("Resource0512");
            }
        }
        
        public string Resource0513 {
            get {
                return this.resource0513;
            }
            set {
                this.resource0513 = value;
                this.OnPropertyChanged("Resource0513");
            }
        }
        
        public string Resource0514 {
            get {
                return this.resource0514;
            }
            set {
                this.resource0514 = value;
                this.OnPropertyChanged("Resource0514");
            }
        }
        
        public string Resource0515 {
            get {
                return this.resource0515;
            }
            set {
                this.resource0515 = value;
                this.OnPropertyChanged("Resource0515");
            }
        }
        
        public string Resource0516 {
            get {
                return this.resource0516;
            }
            set {
                this.resource0516 = value;
                this.OnPropertyChanged("Resource0516");
            }
        }
        
        public string Resource0517 {
            get {
                return this.resource0517;
            }
            set {
                this.resource0517 = value;
                this.OnPropertyChanged("Resource0517");
            }
        }
        
        public string Resource0518 {
            get {
                return this.resource0518;
            }
            set {
                this.resource0518 = value;
                this.OnPropertyChanged("Resource0518");
            }
        }
        
        public string Resource0519 {
            get {
                return this.resource0519;
            }
            set {
                this.resource0519 = value;
                this.OnPropertyChanged("Resource0519");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberNameAttribute()] string propertyName = null) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null)) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
