/*
 * Creates a validator and a generator bound to it, then returns the value of the first generated
 * key that passes validation, or an empty string when no key is generated or none passes.
 */
namespace EasyDirect.UI.HardwareIDGenerator
{
    using System;

    public class HardwareIDGenerator
    {
        private IHardwareKeyGenerator hardwareKeyGenerator;
        private IKeyValidator hardwareKeyValidator;

        public string GenerateHardwareID()
        {
            this.hardwareKeyValidator = new HardwareKeyValidator();
            this.hardwareKeyGenerator = new HardwareKeyGenerator(this.hardwareKeyValidator);
            return (this.hardwareKeyGenerator.GenerateKeys() is Key[] keys
                   && Array.Find(keys, n => n.IsValid) is Key validKey)
                   ? validKey.KeyValue
                   : string.Empty;
        }
    }
}
