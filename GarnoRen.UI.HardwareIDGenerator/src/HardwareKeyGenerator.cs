/*
 * Turns a machine's hardware identifiers into short key strings. GenerateKeys tries four WMI
 * queries in a fixed order: BIOS serial number, processor id, MAC addresses of adapters whose
 * AdapterTypeID is 0, and computer name. It uses the first query that yields any values.
 * EncodeDeviceSerialNumber hashes and encodes each distinct value into a Key, and every key
 * carries the validator injected through the constructor.
 */
namespace EasyDirect.UI.HardwareIDGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;

    public class HardwareKeyGenerator : IHardwareKeyGenerator
    {
        private readonly IKeyValidator hardwareKeyValidator;

        public HardwareKeyGenerator(IKeyValidator hardwareKeyValidator)
        {
            if (hardwareKeyValidator == null)
            {
                throw new ArgumentNullException(nameof(hardwareKeyValidator));
            }

            this.hardwareKeyValidator = hardwareKeyValidator;
        }

        public Key[] GenerateKeys()
        {
            var sn = new List<string>();
            var hardwareKeys = new List<Key>();
            var queries = new List<ObjectQuery>();
            var i = 0;
            var charSet = new[]
            {
                'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N',
                'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
            };

            queries.Add(new ObjectQuery("Select SerialNumber from Win32_BIOS"));
            queries.Add(new ObjectQuery("Select ProcessorId from Win32_Processor"));
            queries.Add(new ObjectQuery("Select MACAddress from Win32_NetworkAdapter WHERE AdapterTypeID=0"));
            queries.Add(new ObjectQuery("Select Name from Win32_ComputerSystem"));

            // Stops at the first query that returns at least one value; a query that throws
            // ManagementException or returns nothing moves on, so i ends as the index of the
            // successful query.
            foreach (var query in queries)
            {
                try
                {
                    // After an exception sn keeps its previous value, which is always empty here,
                    // because any non-empty result would already have ended the loop.
                    sn = ExecuteWmiSearch(query);

                    if (sn.Count != 0)
                    {
                        break;
                    }
                }
                catch (ManagementException)
                {
                    //Exception thrown, we will have to try a different WMI type to generate key.
                }

                i++;
            }

            if (sn.Count != 0 && i <= charSet.GetUpperBound(0))
            {
                // Each distinct value becomes its own key, so a machine with several matching
                // network adapters yields several keys.
                foreach (var serialNumber in sn)
                {
                    var encodedKeyValue = EncodeDeviceSerialNumber(serialNumber);
                    var hardwareKey = new Key
                    {
                        KeyType = KeyType.HardwareKey,
                        KeyValue = encodedKeyValue,
                        Validator = this.hardwareKeyValidator,
                    };

                    hardwareKeys.Add(hardwareKey);
                }
            }

            return hardwareKeys.ToArray();
        }

        /// <summary>
        /// Takes the property name from the second space-separated word of the query, so "Select
        /// SerialNumber from Win32_BIOS" reads SerialNumber; results keep first-seen order and drop
        /// repeated values.
        /// </summary>
        private static List<string> ExecuteWmiSearch(ObjectQuery query)
        {
            var queryCaptions = query.QueryString.Split(new[] { " " }, StringSplitOptions.None);
            var wmiSearch = new ManagementObjectSearcher();
            var result = new List<string>();

            wmiSearch.Query = query;
            foreach (var wmiObject in wmiSearch.Get())
            {
                var propValue = wmiObject.GetPropertyValue(queryCaptions[1]).ToString();
                if (!result.Contains(propValue))
                {
                    result.Add(propValue);
                }
            }

            wmiSearch.Dispose();
            return result;
        }

        /// <summary>
        /// Produces four characters from the first 20 bits of the SHA-1 hash of the ASCII bytes of
        /// deviceSn; Encoding.ASCII turns characters outside ASCII into '?' before hashing.
        /// </summary>
        private static string EncodeDeviceSerialNumber(string deviceSn)
        {
            var sum = new char[20];
            var dataBytes = Encoding.ASCII.GetBytes(deviceSn);
            byte[] hash;

            using (var sha = new SHA1Managed())
            {
                sha.Initialize();
                hash = sha.ComputeHash(dataBytes);
            }

            var hexVal = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            // Writes each hash bit as '0' or '1', with bit b (worth 2^b) of byte i stored at index
            // i*8+b; only indices below 20 are kept, which covers all of bytes 0 and 1 and the low
            // four bits of byte 2.
            for (var i = 0; i < 16; i++)
            {
                double number = hash[i];
                var pow1 = 7;
                var pow2 = 7;

                for (; pow1 >= 0; pow1--)
                {
                    var val = Math.Pow(2, pow1);
                    var bit = (int)(number / val);
                    if (((i * 8) + pow2) < 20)
                    {
                        sum[(i * 8) + pow2] = hexVal[bit];
                    }

                    pow2--;

                    number -= bit * val;
                }
            }

            var b10Hex = new[]
            {
                '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P',
                'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
            };

            var res = new StringBuilder();
            var j = 0;
            // Reads the 20 bits as four 5-bit groups from the top (indices 15-19, 10-14, 5-9,
            // 0-4), with the lowest index of each group worth 1, and maps each value from 0 to 31
            // into the 32-symbol alphabet. Example: hash byte 0 = 0xFF and bytes 1-2 = 0 give
            // groups 0, 0, 7, 31 and the result "229Z".
            for (var i = 19; i >= 0; i -= 5)
            {
                var val = 0;
                for (var k = 0; k < 5; k++)
                {
                    if (sum[i - (4 - k)] == '1')
                    {
                        val += (int)Math.Pow(2, k);
                    }
                }

                res.Append(b10Hex[val]);
                j++;
                if (j == 5 && i > 5)
                {
                    res.Append('-');
                    j = 0;
                }
            }

            return res.ToString().ToUpper(CultureInfo.InvariantCulture);
        }
    }
}
