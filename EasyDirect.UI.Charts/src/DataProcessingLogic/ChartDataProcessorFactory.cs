/*
 * Picks the chart data processor for a measurement type and mode after checking that every input
 * collection is non-null and non-empty. Measurements get a single processor whatever their mode.
 * Calibrations get one of three processors chosen by mode. Every other type or mode throws a
 * non-fatal EasyDirectException. Each processor receives the same six arguments unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.UI.Charts.DataProcessingLogic
{
    public class ChartDataProcessorFactory : IChartDataProcessorFactory
    {
        public IChartDataProcessor GetChartDataProcessor(IEnumerable<PhBaseInstrumentDataDto> instrumentData, IEnumerable<Guid> filteredDataIds, IEnumerable<Guid> selectedDataIds, MeasurementTypes measurementType, MeasurementModes measurementModes, Dictionary<Guid, InstrumentDetailsDto> instrumentDetails)
        {
            // Each check names EasyDirectFatalException as the exception type to raise when its
            // condition is false. A null or empty input is therefore reported as fatal, unlike the
            // plain EasyDirectException thrown below for unsupported types.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentData != null && instrumentData.Any(), "instrumentData is Empty");
            ContractChecks.Requires<EasyDirectFatalException>(filteredDataIds != null && filteredDataIds.Any(), "filteredDataIds is Empty");
            ContractChecks.Requires<EasyDirectFatalException>(selectedDataIds != null && selectedDataIds.Any(), "selectedDataIds is Empty");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDetails != null && instrumentDetails.Any(), "instrumentDetails is Empty");

            switch (measurementType)
            {
                case MeasurementTypes.Measurement:
                    // The mode is not inspected for measurements; it is only passed on to the
                    // processor.
                    return new MeasurementChartDataProcessor(instrumentData, filteredDataIds, selectedDataIds, measurementType, measurementModes, instrumentDetails);
                case MeasurementTypes.Calibration:
                {
                    switch (measurementModes)
                    {
                        // PH1p and PH3p share one processor, while plain Ph falls through to the
                        // throw below.
                        case MeasurementModes.PH1p:
                        case MeasurementModes.PH3p:
                            return new PhCalibrationChartDataProcessor(instrumentData, filteredDataIds, selectedDataIds, measurementType, measurementModes, instrumentDetails);
                        case MeasurementModes.Conductivity:
                            return new ConductivityCalibrationChartDataProcessor(instrumentData, filteredDataIds, selectedDataIds, measurementType, measurementModes, instrumentDetails);
                        case MeasurementModes.Do:
                            return new DoCalibrationChartDataProcessor(instrumentData, filteredDataIds, selectedDataIds, measurementType, measurementModes, instrumentDetails);
                        // Plain pH and OCV (redox) calibrations, and any unlisted mode, are rejected with
                        // a non-fatal exception the caller can show.
                        case MeasurementModes.Ph:
                        case MeasurementModes.Redox:
                        default:
                            throw new EasyDirectException("Control chart cannot be plotted for this type.");
                    }
                }

                // Verification takes the same path as any unlisted type and throws.
                case MeasurementTypes.Verification:
                default:
                    throw new EasyDirectException("Control chart cannot be plotted for this type.");
            }
        }
    }
}
