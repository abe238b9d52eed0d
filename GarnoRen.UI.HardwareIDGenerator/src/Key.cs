/*
 * Holds a key's value and type for data-contract serialization; validity is computed on each read
 * by the attached validator, which is not serialized.
 */
namespace EasyDirect.UI.HardwareIDGenerator
{
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;

	#region Key class

	[DataContract]
	public class Key
	{
		IKeyValidator validator;

		[Browsable(true)]
		public virtual string Name => KeyValue;

		[DataMember]
		[Browsable(true)]
		public string KeyValue { get; set; }

		[DataMember]
		[Browsable(false)]
		public KeyType KeyType { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual bool IsValid
		{
			// Reads false when no validator is attached, for example on a deserialized key.
			get => validator != null && validator.IsValid(this);
			set => throw new NotSupportedException();
		}

		[Browsable(false)]
		public IKeyValidator Validator { get => validator; set => validator = value; }

    }
	#endregion
}
