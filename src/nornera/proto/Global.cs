/*
 * Protobuf-net enums shared across messages: ChangeType tells whether a record was inserted,
 * updated or deleted, and MapType names the kind of object on the map. In both enums each
 * ProtoEnum Name and Value equal the C# member name and value.
 */
namespace nornera.proto
{
	using ProtoBuf;
		
	
	[ProtoContract(Name = @"ChangeType")]
	public enum ChangeType
	{
		
		[ProtoEnum(Name = @"INSERT", Value = 0)]
		INSERT = 0,
		
		[ProtoEnum(Name = @"UPDATE", Value = 1)]
		UPDATE = 1,
		
		[ProtoEnum(Name = @"DELETE", Value = 2)]
		DELETE = 2
	}

	
	/// <summary>
	/// Wire values 0 to 8 match the C# values, and MAP_TYPE_CASTLE at 0 is the default value of the
	/// enum.
	/// </summary>
	[ProtoContract(Name = @"MapType")]
	public enum MapType
	{
		
		[ProtoEnum(Name = @"MAP_TYPE_CASTLE", Value = 0)]
		MAP_TYPE_CASTLE = 0,
		
		[ProtoEnum(Name = @"MAP_TYPE_MINE", Value = 1)]
		MAP_TYPE_MINE = 1,
		
		[ProtoEnum(Name = @"MAP_TYPE_MONSTER", Value = 2)]
		MAP_TYPE_MONSTER = 2,
		
		[ProtoEnum(Name = @"MAP_TYPE_BARBARIAN", Value = 3)]
		MAP_TYPE_BARBARIAN = 3,
		
		[ProtoEnum(Name = @"MAP_TYPE_TREASURE", Value = 4)]
		MAP_TYPE_TREASURE = 4,
		
		[ProtoEnum(Name = @"MAP_TYPE_OCCUPY_TROOPS", Value = 5)]
		MAP_TYPE_OCCUPY_TROOPS = 5,
		
		[ProtoEnum(Name = @"MAP_TYPE_UNION_CASTLE", Value = 6)]
		MAP_TYPE_UNION_CASTLE = 6,
		
		[ProtoEnum(Name = @"MAP_TYPE_TEMP", Value = 7)]
		MAP_TYPE_TEMP = 7,
		
		[ProtoEnum(Name = @"MAP_TYPE_VORTEX", Value = 8)]
		MAP_TYPE_VORTEX = 8
	}
}
