/*
 * Checks that the chart processor factory refuses pH-mode verification and calibration data. Each
 * case throws the domain exception with a fixed message.
 */
using System;
using System.Collections.Generic;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Charts.DataProcessingLogic;
using Xunit;

namespace UILibs.Tests
{
    /// <summary>
    /// The chart processor choice. The processors themselves use WPF colours (PresentationCore),
    /// which Mono lacks, so only the factory's refusals run here.
    /// </summary>
    public class ChartTests
    {
        [Theory]
        [InlineData(MeasurementTypes.Verification, MeasurementModes.Ph)]
        [InlineData(MeasurementTypes.Calibration, MeasurementModes.Ph)]
        public void Factory_RefusesDataItCannotChart(MeasurementTypes type, MeasurementModes mode)
        {
            var id = Guid.NewGuid();
            var instrumentId = Guid.NewGuid();
            // The record's id and instrument id reappear in both id arrays and in the instrument
            // dictionary. The inputs therefore agree with each other, and only the type and mode
            // differ between the two cases.
            var data = new List<PhBaseInstrumentDataDto>
            {
                new CalibrationInstrumentDataDto { InstrumentDataId = id, InstrumentId = instrumentId, MeasurementDateTime = new DateTime(2024, 5, 2, 10, 0, 0) }
            };

            var exception = Assert.Throws<EasyDirectException>(() => new ChartDataProcessorFactory().GetChartDataProcessor(
                data, new[] { id }, new[] { id }, type, mode, new Dictionary<Guid, InstrumentDetailsDto> { { instrumentId, new InstrumentDetailsDto() } }));
            // Matching the exact message ties the test to this refusal. An exception of the same
            // type with any other text fails it.
            Assert.Equal("Control chart cannot be plotted for this type.", exception.Message);
        }
    }
}
