/*
 * Protobuf account binding kinds; NO_BINDING is 0, so it is the default.
 */
namespace nornera.proto
{
	using ProtoBuf;

	
	[ProtoContract(Name = @"BindingType")]
	public enum BindingType
	{
		
		[ProtoEnum(Name = @"NO_BINDING", Value = 0)]
		NO_BINDING = 0,
		
		[ProtoEnum(Name = @"FACEBOOK", Value = 1)]
		FACEBOOK = 1
	}
}
