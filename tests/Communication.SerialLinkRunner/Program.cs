using System;
using System.Text;
using System.Threading;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Communication.SerialLinkRunner
{
    /// <summary>
    /// Opens a serial link on the port named by args[0] as the service would, prints "OPEN" and
    /// sends args[1], then prints "RECV &lt;text&gt;" for each framed string the link raises until
    /// its standard input closes.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = new SerialPortSettings { ComPort = args[0] };
            using (IHardwareLink link = new HardwareLinkFactory().CreateHardwareLink(settings))
            {
                link.TerminialResponseStringReceived += (sender, e) => Console.WriteLine("RECV " + e.ResponseData);
                if (!link.OpenPort())
                {
                    Console.WriteLine("NOT OPEN");
                    return 1;
                }

                Console.WriteLine("OPEN");
                var request = Encoding.ASCII.GetBytes(args[1]);
                Console.WriteLine(link.SendBytes(link.ProtocolFraming.DoFraming(request, request.Length)) ? "SENT" : "NOT SENT");
                Console.In.ReadToEnd();
                link.ClosePort();
            }

            return 0;
        }
    }
}
