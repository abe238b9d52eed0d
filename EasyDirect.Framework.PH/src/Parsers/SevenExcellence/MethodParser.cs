/*
 * Routes each record in a method's mf collection, by its type string, to a matching parser that
 * writes into a shared MultiMethodParsedData. Parse runs the record parsers, optionally with a
 * temperature-only pass first. AnalyzeMethod scans the same records only to raise result-kind
 * flags. Both methods work on the same parsedData object, so whatever one sets is visible to the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.PH.Parsers.SevenExcellence.Methods;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    internal class MethodParser
    {
        /// <summary>
        /// Keys match record type strings exactly and case-sensitively. Record types missing from
        /// this table are skipped by Parse. Direct measure and direct calibration records both map
        /// to the same parser type, each through its own instance.
        /// </summary>
        private readonly Dictionary<string, MethodParamParserBase> methodParamParsers = new Dictionary<string, MethodParamParserBase>
        {
            {"MFTitleRecord", new MfTitleRecordParser()},
            {"MFConfigurationRecord", new MfConfigurationRecordParser()},
            {"MFSampleMeasureIntervalRecord", new MfSampleMeasureIntervalRecordParser()},
            {"MFSampleIncrementalRecord", new MfSampleIncrementalRecordParser()},
            {"MFIntervalRecord", new MfIntervalRecordParser()},
            {"MFMeasureRecord", new MfMeasureRecordParser()},
            {"MFConfigurationBCVRecord", new MfConfigurationBCVRecordParser()},
            {"MFConfigurationBODRecord", new MfConfigurationBODRecordParser()},
            {"MFSampleBODRecord", new MfSampleBODRecordParser()},
            {"MFMeasureBODRecord", new MfMeasureBODRecordParser()},
            {"MFMeasureBCVBlankRecord", new MfMeasureBCVBlankRecordParser()},
            {"MFMeasureBCVSeedRecord", new MfMeasureBCVSeedRecordParser()},
            {"MFMeasureBCVStandardRecord", new MfMeasureBCVStandardRecordParser()},
            {"MFReportRecord", new MfReportRecordParser()},
            {"MFEndOfMethodRecord", new MfEndOfMethodRecordParser()},
            {"MFSampleCalibrationRecord", new MfSampleCalibrationRecordParser()},
            {"MFCalculationRecord", new MfCalculationRecordParsercs()},
            {"MFMeasureDirectRecord", new MfDirectMeasureRecordParser()},
            {"MFCalibrationDirectRecord", new MfDirectMeasureRecordParser()},
            {"MFMeasureTemperatureRecord", new MfMeasureTemperatureRecordParser()}
        };

        internal void Parse(method method, MultiMethodParsedData parsedData)
        {
            // A method with no records returns here, before the counters below are reset.
            if (method.mf is null)
            {
                return;
            }

            // In temperature mode, the temperature records are parsed first, on counters reset to
            // zero.
            if (parsedData.IsTemperatureMeasure)
            {
                parsedData.MeasurementCount = 0;
                parsedData.NumberOfLimits = 0;
                var temperatureFields = method.mf.Where(record => record.type == "MFMeasureTemperatureRecord").ToList();
                foreach (var temperatureField in temperatureFields)
                {
                    if (methodParamParsers.ContainsKey(temperatureField.type))
                    {
                        try
                        {
                            methodParamParsers[temperatureField.type].Parse(temperatureField, parsedData);
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged and then rethrown with its stack intact, so
                            // one failing record stops the remaining records from being parsed.
                            Logger.LogError(ex);
                            throw;
                        }
                    }
                }
            }

            // The counters are reset again before the full pass. Any counts from the temperature
            // pass are discarded, and temperature records are parsed again here along with every
            // other mapped type.
            parsedData.MeasurementCount = 0;
            parsedData.NumberOfLimits = 0;
            foreach (var methodField in method.mf)
            {
                if (methodParamParsers.ContainsKey(methodField.type))
                {
                    try
                    {
                        methodParamParsers[methodField.type].Parse(methodField, parsedData);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Flags are only ever set to true, never cleared, so flags from earlier calls on the same
        /// parsedData stay in place.
        /// </summary>
        internal void AnalyzeMethod(method method, MultiMethodParsedData parsedData)
        {
            foreach (var methodField in method.mf)
            {
                if (methodField.type.Equals("MFMeasureDirectRecord", StringComparison.Ordinal) ||
                    methodField.type.Equals("MFCalibrationDirectRecord", StringComparison.Ordinal))
                {
                    parsedData.IsDmResult = true;
                }

                if (methodField.type.Equals("MFConfigurationBCVRecord", StringComparison.Ordinal))
                {
                    // A BCV configuration record marks the result as both BCV and BOD.
                    parsedData.IsBcvResult = true;
                    parsedData.IsBodResult = true;
                }

                if (methodField.type.Equals("MFSampleBODRecord", StringComparison.Ordinal))
                {
                    parsedData.IsBodResult = true;
                }
            }
        }
    }
}
