/*
 * Defines flag values that classify keys and the interfaces for generating and validating them.
 */
namespace EasyDirect.UI.HardwareIDGenerator
{
	using System;

	[Flags]
	public enum KeyType
	{
		HardwareKey = 1,
		ActivationKey = 2,
		EditionKey = 4,
		InstrumentKey = 8,
		OptionKey = 16,
		/// <summary>
		/// Value 28, the sum 4 + 8 + 16.
		/// </summary>
		LicenseKey = EditionKey | InstrumentKey | OptionKey           // Edition + Instrument + Option
	}

	public interface IHardwareKeyGenerator
	{
		Key[] GenerateKeys();
	}

	public interface IKeyValidator
	{
		bool IsValid(Key key);
	}
}
