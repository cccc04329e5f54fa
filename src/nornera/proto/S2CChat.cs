/*
 * Protobuf-net enums for chat: ChatChannel picks the world or union channel, and ChatType tells
 * what a message carries. ChatType numbers leave gaps: MESSAGE to REINFORCE use 0 to 6, SYSTEM_MSG
 * to KINGDOM_ANNOUNCE use 100 to 102, and JOIN_UNION to APPOINT_OFFICER use 120 to 123. A new
 * member needs an unused number, with its ProtoEnum Name and Value kept equal to the C# member.
 */
namespace nornera.proto
{
	using ProtoBuf;
		
	
	[ProtoContract(Name = @"ChatChannel")]
	public enum ChatChannel
	{
		
		[ProtoEnum(Name = @"WORLD", Value = 0)]
		WORLD = 0,
		
		[ProtoEnum(Name = @"UNION", Value = 1)]
		UNION = 1
	}

	
	[ProtoContract(Name = @"ChatType")]
	public enum ChatType
	{
		
		[ProtoEnum(Name = @"MESSAGE", Value = 0)]
		MESSAGE = 0,
		
		[ProtoEnum(Name = @"EMOTICON", Value = 1)]
		EMOTICON = 1,
		
		[ProtoEnum(Name = @"LOCATION", Value = 2)]
		LOCATION = 2,
		
		[ProtoEnum(Name = @"REPORT", Value = 3)]
		REPORT = 3,
		
		[ProtoEnum(Name = @"UNION_SHARE", Value = 4)]
		UNION_SHARE = 4,
		
		[ProtoEnum(Name = @"RESOURCE_NEED", Value = 5)]
		RESOURCE_NEED = 5,
		
		[ProtoEnum(Name = @"REINFORCE", Value = 6)]
		REINFORCE = 6,
		
		[ProtoEnum(Name = @"SYSTEM_MSG", Value = 100)]
		SYSTEM_MSG = 100,
		
		[ProtoEnum(Name = @"RALLY", Value = 101)]
		RALLY = 101,
		
		[ProtoEnum(Name = @"KINGDOM_ANNOUNCE", Value = 102)]
		KINGDOM_ANNOUNCE = 102,
		
		[ProtoEnum(Name = @"JOIN_UNION", Value = 120)]
		JOIN_UNION = 120,
		
		[ProtoEnum(Name = @"LEAVE_UNION", Value = 121)]
		LEAVE_UNION = 121,
		
		[ProtoEnum(Name = @"BECOME_LEADER", Value = 122)]
		BECOME_LEADER = 122,
		
		[ProtoEnum(Name = @"APPOINT_OFFICER", Value = 123)]
		APPOINT_OFFICER = 123
	}
}
