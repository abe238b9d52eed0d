/*
 * Chooses which hardware link to build from the runtime type of the connection settings. Ethernet,
 * serial and USB links each get a new device wrapper, while file mode needs none.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.Framework.Communication.Hardware;
using EasyDirect.PH.BusinessObjects;
namespace EasyDirect.Framework.Communication.HardwareLink {
	public class HardwareLinkFactory : IHardwareLinkFactory {
		public IHardwareLink CreateHardwareLink(ConnectionSettings connectionSettings) {
			IHardwareLink hardwareLink;

			if(connectionSettings is EthernetSettings) {
				EthernetSettings test = connectionSettings as EthernetSettings;
				// Each call creates a fresh socket, so links never share one.
				ISocket ethernetSocket = new EthernetSocket();

				hardwareLink = new EthernetHardwareLink(test, ethernetSocket);

			} else if(connectionSettings is SerialPortSettings) {
				SerialPortSettings test = connectionSettings as SerialPortSettings;
				ISerialPort serialPortSocket = new SerialComPort();

				hardwareLink = new SerialHardwareLink(test, serialPortSocket);

			} else if(connectionSettings is UsbSettings) {
				UsbSettings test = connectionSettings as UsbSettings;
				IUsb usbSocket = new Usb();

				hardwareLink = new UsbHardwareLink(test, usbSocket);

			} else if(connectionSettings is FileModeConnectionSettings) {
				hardwareLink = new FileModeHardwareLink(connectionSettings as FileModeConnectionSettings);

			} else {
				// Null settings fail every type test and also end here.
				throw new EasyDirectException("Unsupported implementation of ConnectionSettings.");
			}
			return hardwareLink;
		}
	}
}
