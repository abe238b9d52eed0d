/*
 * Tests the hardware key scheme in two steps. Serial numbers are encoded through the generator's
 * private static encoder, found by reflection, and then given to a validator built through its
 * non-public constructor around a fake generator. The fake stands for one machine's key list, so
 * whether a key is valid depends only on which serials that list holds.
 */
using System;
using System.Linq;
using System.Reflection;
using EasyDirect.UI.HardwareIDGenerator;
using Xunit;

namespace UILibs.Tests
{
    /// <summary>
    /// Hardware key round trip: serial numbers encoded as the generator does, then checked by the
    /// validator against the keys of "this machine" (serials made here, as WMI is not on Mono).
    /// </summary>
    public class HardwareIdTests
    {
        /// <summary>
        /// Reports fixed serials as hardware keys, each encoded the same way the real generator
        /// encodes, so the validator compares like with like.
        /// </summary>
        private sealed class MachineKeys : IHardwareKeyGenerator
        {
            private readonly string[] serials;

            public MachineKeys(params string[] serials)
            {
                this.serials = serials;
            }

            public Key[] GenerateKeys()
            {
                return this.serials.Select(s => new Key { KeyType = KeyType.HardwareKey, KeyValue = Encode(s) }).ToArray();
            }
        }

        private static string Encode(string serialNumber)
        {
            // The method is private, so it is looked up by name. If it is renamed, GetMethod
            // returns null and Invoke throws, which fails every test that encodes.
            MethodInfo encode = typeof(HardwareKeyGenerator).GetMethod("EncodeDeviceSerialNumber", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)encode.Invoke(null, new object[] { serialNumber });
        }

        private static HardwareKeyValidator ValidatorFor(IHardwareKeyGenerator generator)
        {
            return (HardwareKeyValidator)Activator.CreateInstance(
                typeof(HardwareKeyValidator), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { generator }, null);
        }

        [Fact]
        public void EncodedKey_IsFourSymbolsAndValidOnlyOnTheMachineItCameFrom()
        {
            string code = Encode("BIOS-4711");

            Assert.Equal(code, Encode("BIOS-4711"));
            Assert.Matches("^[2-9A-HJ-NP-Z]{4}$", code);
            Assert.NotEqual(code, Encode("BIOS-4712"));

            var thisMachine = ValidatorFor(new MachineKeys("MAC-00155D01", "BIOS-4711"));
            var otherMachine = ValidatorFor(new MachineKeys("BIOS-0815"));

            // The matching serial is the second of the two keys, so validation has to look past
            // the first key to succeed.
            Assert.True(new Key { KeyValue = code, KeyType = KeyType.HardwareKey, Validator = thisMachine }.IsValid);
            Assert.False(new Key { KeyValue = code, KeyType = KeyType.HardwareKey, Validator = otherMachine }.IsValid);
            // Without a validator, the same well-formed value is reported invalid.
            Assert.False(new Key { KeyValue = code, KeyType = KeyType.HardwareKey }.IsValid);
        }
    }
}
