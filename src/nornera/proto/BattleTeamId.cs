/*
 * Protobuf-net enum of battle team slots; every ProtoEnum Name and Value match the C# member, so
 * the integer on the wire equals the enum value. Ids come in threes by troop kind: infantry 1 to
 * 3, cavalry 4 to 6, master 7 to 9 and siege 10 to 12, then the wall at 13, with TEAM_NONE at 0 as
 * the default.
 */
namespace nornera.proto
{
	using ProtoBuf;
			
	[ProtoContract(Name = @"BattleTeamId")]
	public enum BattleTeamId
	{
		
		[ProtoEnum(Name = @"TEAM_NONE", Value = 0)]
		TEAM_NONE = 0,
		
		[ProtoEnum(Name = @"TEAM_INFANTRY_1", Value = 1)]
		TEAM_INFANTRY_1 = 1,
		
		[ProtoEnum(Name = @"TEAM_INFANTRY_2", Value = 2)]
		TEAM_INFANTRY_2 = 2,
		
		[ProtoEnum(Name = @"TEAM_INFANTRY_3", Value = 3)]
		TEAM_INFANTRY_3 = 3,
		
		[ProtoEnum(Name = @"TEAM_CAVALRY_1", Value = 4)]
		TEAM_CAVALRY_1 = 4,
		
		[ProtoEnum(Name = @"TEAM_CAVALRY_2", Value = 5)]
		TEAM_CAVALRY_2 = 5,
		
		[ProtoEnum(Name = @"TEAM_CAVALRY_3", Value = 6)]
		TEAM_CAVALRY_3 = 6,
		
		[ProtoEnum(Name = @"TEAM_MASTER_1", Value = 7)]
		TEAM_MASTER_1 = 7,
		
		[ProtoEnum(Name = @"TEAM_MASTER_2", Value = 8)]
		TEAM_MASTER_2 = 8,
		
		[ProtoEnum(Name = @"TEAM_MASTER_3", Value = 9)]
		TEAM_MASTER_3 = 9,
		
		[ProtoEnum(Name = @"TEAM_SIEGE_1", Value = 10)]
		TEAM_SIEGE_1 = 10,
		
		[ProtoEnum(Name = @"TEAM_SIEGE_2", Value = 11)]
		TEAM_SIEGE_2 = 11,
		
		[ProtoEnum(Name = @"TEAM_SIEGE_3", Value = 12)]
		TEAM_SIEGE_3 = 12,
		
		[ProtoEnum(Name = @"TEAM_WALL", Value = 13)]
		TEAM_WALL = 13
	}
}
