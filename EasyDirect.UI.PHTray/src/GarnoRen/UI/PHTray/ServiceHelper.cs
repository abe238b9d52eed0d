namespace GarnoRen.UI.PHTray;

using System;
using System.ServiceProcess;

using GarnoRen.Common.Logging;

/// <summary>
/// Checks that the background service is up; it never starts the service itself.
/// </summary>
public static class ServiceHelper
{
    private const string ServiceName = "EasyDirect pH";

    public static bool StartService()
    {
        using (var controller = new ServiceController(ServiceName))
        {
            try
            {
                // A stopped service is waited for at most 30 seconds until something else brings it
                // to Running; a timeout throws and is logged, giving false.
                if (controller.Status.Equals(ServiceControllerStatus.Stopped) ||
                    controller.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }

                // StartPending also counts as success, so callers may proceed before the service
                // is fully running.
                if (controller.Status.Equals(ServiceControllerStatus.Running) ||
                    controller.Status.Equals(ServiceControllerStatus.StartPending))
                {
                    return true;
                }
            }
            catch (Exception cde)
            {
                // Failures such as a missing service or denied access end up here and yield false.
                Logger.LogError(cde);
            }

            return false;
        }
    }
}
