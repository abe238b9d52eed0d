/*
 * Judges a key by regenerating this machine's hardware keys and checking whether any hardware-type
 * key has the same value. The public constructor builds its own generator that points back at this
 * validator, so each IsValid call reruns the WMI queries.
 */
namespace EasyDirect.UI.HardwareIDGenerator
{
    using System;

    public class HardwareKeyValidator : IKeyValidator
    {
        private readonly IHardwareKeyGenerator hardwareKeyGenerator;

        public HardwareKeyValidator()
        {
            this.hardwareKeyGenerator = new HardwareKeyGenerator(this);
        }

        internal HardwareKeyValidator(IHardwareKeyGenerator hardwareKeyGenerator)
        {
            if (hardwareKeyGenerator == null)
            {
                throw new ArgumentNullException(nameof(hardwareKeyGenerator));
            }

            this.hardwareKeyGenerator = hardwareKeyGenerator;
        }

        public bool IsValid(Key key)
        {
            var keys = this.hardwareKeyGenerator.GenerateKeys();

            foreach (var currKey in keys)
            {
                // Only the values are compared, ordinally; the type of the key passed in is not
                // checked.
                if (currKey.KeyType == KeyType.HardwareKey && currKey.KeyValue == key.KeyValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
