/*
 * Picks the WPF DataTemplate for a tab whose item is a BaseTabViewModal, from three properties of
 * that item: MeasurementType, InstrumentType and MeasurementMode. The constructor builds three
 * dictionaries, one each for measurement, calibration and verification tabs, and each maps an
 * instrument type to a private function. SelectTemplate picks the dictionary by MeasurementType
 * and looks up the instrument. It then passes the mode, the container and a reflected FindResource
 * method to that function, which turns the mode into a resource key. Any item, type, instrument or
 * mode that matches nothing gives a null template.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using EasyDirect.Common.Enums;
using EasyDirect.UI.PH.ViewModel;

namespace EasyDirect.UI.PH.View
{
    [ExcludeFromCodeCoverage]
    public class ItemDataTemplateSelector : DataTemplateSelector
    {
        #region Declarations

        /// <summary>
        /// Maps instrument types to functions that choose a Measurement-tab template.
        /// SelectTemplate reads it when MeasurementType is Measurement. It is filled once in the
        /// constructor and only read after that.
        /// </summary>
        private readonly Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>
            measurementTabItemControlTemplates;

        /// <summary>
        /// Same shape as the measurement map, but used for Calibration tabs. It holds entries for
        /// the same eight instrument types.
        /// </summary>
        private readonly
            Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>
            calibrationTabItemControlTemplates;

        /// <summary>
        /// Verification map. Only SevenDirect and ALL have entries, so a Verification tab for any
        /// other instrument gets a null template.
        /// </summary>
        private readonly
            Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>
            verificationTabItemControlTemplates;

        #endregion Declarations

        #region Constrictor

        /// <summary>
        /// Fills the three maps with method groups, which C# converts to Func delegates.
        /// Dictionary.Add throws ArgumentException on a repeated key, so each instrument type can
        /// appear at most once per map.
        /// </summary>
        public ItemDataTemplateSelector()
        {
            // Initialize measurement tab templates...
            measurementTabItemControlTemplates =
                new Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>();
            measurementTabItemControlTemplates.Add(PhInstrumentType.Pro2Go, Pro2GoMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.Seven2GoPro, Seven2GoProMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.FiveEasy, FiveEasyMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.SevenCompact, SevenCompactMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.SevenCompactDuo,
                SevenCompactDuoMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.SevenExcellence,
                SevenExcellenceMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.SevenDirect, SevenDirectMeasurementDataTemplate);
            measurementTabItemControlTemplates.Add(PhInstrumentType.ALL, AllMeasurementDataTemplate);

            // Initialize calibration tab templates...
            calibrationTabItemControlTemplates =
                new Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>();
            calibrationTabItemControlTemplates.Add(PhInstrumentType.Pro2Go, Pro2GoCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.Seven2GoPro, Seven2GoProCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.FiveEasy, FiveEasyCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.SevenCompact, SevenCompactCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.SevenCompactDuo,
                SevenCompactDuoCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.SevenExcellence,
                SevenExcellenceCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.SevenDirect, SevenDirectCalibrationDataTemplate);
            calibrationTabItemControlTemplates.Add(PhInstrumentType.ALL, AllCalibrationDataTemplate);

            // Initialize verification tab templates...
            verificationTabItemControlTemplates =
                new Dictionary<PhInstrumentType, Func<MeasurementModes, MethodInfo, DependencyObject, DataTemplate>>();
            verificationTabItemControlTemplates.Add(PhInstrumentType.SevenDirect,
                SevenDirectVerificationDataTemplate);
            verificationTabItemControlTemplates.Add(PhInstrumentType.ALL, AllVerificationDataTemplate);
        }

        #endregion Constrictor

        #region Private Method

        /// <summary>
        /// For SevenExcellence the pH branch tests PhIon, not Ph, so a tab whose mode is Ph gets
        /// null here. Each branch invokes FindResource on the container through reflection with a
        /// single resource key. The 'as' cast gives null if the resource found is not a
        /// DataTemplate. On a FrameworkElement container, a missing key makes FindResource throw,
        /// and MethodInfo.Invoke passes that on wrapped in a TargetInvocationException.
        /// </summary>
        private DataTemplate SevenExcellenceCalibrationDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenExcellencePhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenExcellenceConductivityCalibrationsTabView"}) as
                        DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenExcellenceDoCalibrationsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Calibration counterpart of SevenCompactDuoMeasurementDataTemplate, covering the same two
        /// modes.
        /// </summary>
        private DataTemplate SevenCompactDuoCalibrationDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            // Any mode other than Ph or Conductivity, including ION and DO, leaves the template null.
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactDuoPhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenCompactDuoConductivityCalibrationsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// SevenCompact has separate resource keys for Ph and PhIon, so both modes resolve, along
        /// with Conductivity.
        /// </summary>
        private DataTemplate SevenCompactCalibrationDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactPhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactPhIonCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenCompactConductivityCalibrationsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// FiveEasy maps to keys that carry a FiveEasyPlus prefix, and only Ph and Conductivity
        /// resolve. For example, Do returns null.
        /// </summary>
        private DataTemplate FiveEasyCalibrationDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"FiveEasyPlusPhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"FiveEasyPlusConductivityCalibrationsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// As with SevenExcellence, the pH branch tests PhIon and loads a key named only with Ph.
        /// Mode Ph itself falls through every branch to null.
        /// </summary>
        private DataTemplate Seven2GoProCalibrationDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Seven2GoProPhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"Seven2GoProConductivityCalibrationsTabView"}) as
                        DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Seven2GoProDoCalibrationsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Pro2Go calibration supports only Ph. Every other mode, including PhIon and Conductivity,
        /// returns null.
        /// </summary>
        private DataTemplate Pro2GoCalibrationDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Pro2GoPhCalibrationsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Measurement counterpart of SevenExcellenceCalibrationDataTemplate, with one extra branch
        /// for Bod. For example, Bod on a SevenExcellence calibration tab returns null, but here it
        /// loads SevenExcellenceBODMeasurementsTabView.
        /// </summary>
        private DataTemplate SevenExcellenceMeasurementDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenExcellencePhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenExcellenceConductivityMeasurementsTabView"}) as
                        DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenExcellenceDoMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Bod)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenExcellenceBODMeasurementsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Only Ph and Conductivity resolve. PhIon and Do return null.
        /// </summary>
        private DataTemplate SevenCompactDuoMeasurementDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactDuoPhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenCompactDuoConductivityMeasurementsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Three modes resolve, Ph, PhIon and Conductivity, each to its own key. Any other mode
        /// returns null.
        /// </summary>
        private DataTemplate SevenCompactMeasurementDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactPhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenCompactPhIonMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenCompactConductivityMeasurementsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Handles the same two modes as FiveEasyCalibrationDataTemplate, using the Measurements
        /// variants of the keys.
        /// </summary>
        private DataTemplate FiveEasyMeasurementDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"FiveEasyPlusPhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"FiveEasyPlusConductivityMeasurementsTabView"}) as
                        DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// PhIon, Conductivity and Do resolve. Ph returns null because the pH branch tests PhIon.
        /// </summary>
        private DataTemplate Seven2GoProMeasurementDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.PhIon)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Seven2GoProPhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"Seven2GoProConductivityMeasurementsTabView"}) as
                        DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Seven2GoProDoMeasurementsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Only Ph resolves, matching the Pro2Go calibration function.
        /// </summary>
        private DataTemplate Pro2GoMeasurementDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"Pro2GoPhMeasurementsTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// SevenDirect resolves Ph and Conductivity. Its calibration function handles the same two
        /// modes, and its verification function handles only Ph.
        /// </summary>
        private DataTemplate SevenDirectMeasurementDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenDirectPhMeasurementsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenDirectConductivityMeasurementsTabView"}) as
                        DataTemplate;

            return dataTemplate;
        }

        /// <summary>
        /// Used when InstrumentType is ALL. It loads shared "All" views instead of
        /// instrument-specific ones. The pH branch tests Ph, so a PhIon mode returns null here.
        /// </summary>
        private DataTemplate AllMeasurementDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"PhMvIonMeasurementAllTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate = methodInfo.Invoke(container, new object[] {"ConductivityMeasurementAllTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"DOMeasurementAllTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Bod)
                dataTemplate = methodInfo.Invoke(container, new object[] {"BodBcvMeasurementAllTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Calibration for ALL covers Ph, Conductivity and Do but not Bod. None of the calibration
        /// functions in this class handle Bod.
        /// </summary>
        private DataTemplate AllCalibrationDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"PhMvIonCalibrationAllTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate = methodInfo.Invoke(container, new object[] {"ConductivityCalibrationAllTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Do)
                dataTemplate = methodInfo.Invoke(container, new object[] {"DOCalibrationAllTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// Verification for ALL loads VerificationAllTabView for Ph only. Any other mode returns
        /// null.
        /// </summary>
        DataTemplate AllVerificationDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"VerificationAllTabView"}) as DataTemplate;
            return dataTemplate;
        }

        /// <summary>
        /// SevenDirect calibration covers the same modes as its measurement function: Ph and
        /// Conductivity.
        /// </summary>
        private DataTemplate SevenDirectCalibrationDataTemplate(MeasurementModes measurementMode,
            MethodInfo methodInfo, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenDirectPhCalibrationsTabView"}) as
                    DataTemplate;
            else if (measurementMode == MeasurementModes.Conductivity)
                dataTemplate =
                    methodInfo.Invoke(container, new object[] {"SevenDirectConductivityCalibrationsTabView"}) as
                        DataTemplate;

            return dataTemplate;
        }

        /// <summary>
        /// Only Ph gives SevenDirectPhVerificationTabView. This function and
        /// AllVerificationDataTemplate are the only two registered in the verification map.
        /// </summary>
        DataTemplate SevenDirectVerificationDataTemplate(MeasurementModes measurementMode, MethodInfo methodInfo,
            DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (measurementMode == MeasurementModes.Ph)
                dataTemplate = methodInfo.Invoke(container, new object[] {"SevenDirectPhVerificationTabView"}) as
                    DataTemplate;
            return dataTemplate;
        }

        #endregion Private Method

        #region Overided Method

        /// <summary>
        /// Worked case: MeasurementType Calibration, InstrumentType SevenCompact and
        /// MeasurementMode PhIon select calibrationTabItemControlTemplates. That leads to
        /// SevenCompactCalibrationDataTemplate, which calls
        /// FindResource("SevenCompactPhIonCalibrationsTabView") on the container and returns the
        /// result as a DataTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            // Items that are not a BaseTabViewModal, including null, skip every lookup and get
            // null.
            if (item is BaseTabViewModal tabItemViewModal)
            {
                // Reflection finds a public method named FindResource on the container's runtime
                // type instead of casting the container. For a FrameworkElement container, that
                // lookup searches the container, then its ancestors, then the application
                // resources.
                var method = container.GetType().GetMethod("FindResource");
                // A container type with no FindResource method leaves the result null.
                if (method != null)
                {
                    // MeasurementType decides which of the three maps is used. A value other than
                    // these three leaves the result null.
                    if (tabItemViewModal.MeasurementType == MeasurementTypes.Measurement)
                    {
                        // ContainsKey guards the indexer, which would throw KeyNotFoundException
                        // for an instrument with no entry.
                        if (measurementTabItemControlTemplates.ContainsKey(tabItemViewModal.InstrumentType))
                            dataTemplate =
                                measurementTabItemControlTemplates[tabItemViewModal.InstrumentType].Invoke(
                                    tabItemViewModal.MeasurementMode, method, container);
                    }
                    else if (tabItemViewModal.MeasurementType == MeasurementTypes.Calibration)
                    {
                        if (calibrationTabItemControlTemplates.ContainsKey(tabItemViewModal.InstrumentType))
                            dataTemplate =
                                calibrationTabItemControlTemplates[tabItemViewModal.InstrumentType].Invoke(
                                    tabItemViewModal.MeasurementMode, method, container);
                    }
                    else if (tabItemViewModal.MeasurementType == MeasurementTypes.Verification)
                    {
                        // Only SevenDirect and ALL pass this check. For example, a FiveEasy
                        // verification tab returns null.
                        if (verificationTabItemControlTemplates.ContainsKey(tabItemViewModal.InstrumentType))
                            dataTemplate =
                                verificationTabItemControlTemplates[tabItemViewModal.InstrumentType].Invoke(
                                    tabItemViewModal.MeasurementMode, method, container);
                    }
                }
            }

            // Returns the template from whichever path matched, or null if no guard, key or mode
            // matched.
            return dataTemplate;
        }

        #endregion Overided Method
    }
}
