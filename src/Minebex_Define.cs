/// <summary>
/// Declares the game's shared integer-backed enumerations for attack levels, blocks, camera and
/// character states, coins, daily login rewards, deaths, effects, items, the slot machine, roads,
/// roles and skills. A member with no explicit value takes the previous member's value plus one.
/// Several types begin at 1 rather than 0, so a default-initialised field of such a type holds 0,
/// which matches no named member. RoadID places each road group in its own thousand, so the value
/// alone shows which group a road belongs to.
/// </summary>
public enum AttackLevel
{
	Level_None = 0,
	Level_One = 1,
	Level_Two= 2,
	Level_Three= 3,
};


public enum BlockID
{
	BLOCK_FireWall = 0,
	BLOCK_Tree = 1,
	BLOCK_FallTree =2,
	BLOCK_Skull = 3,
	BLOCK_VINE = 4,
	BLOCK_CRYSTAL = 5, //水晶
}


/// <summary>
/// FOLLOW is 1, so the later members run SHAKE 2, FIX 3, SHAKE_FOLLOW 4, START_ANIM 5, START_STAY 6
/// and START_ANIM_END 7; the value 0 has no name.
/// </summary>
public enum CameraState
{
	FOLLOW = 1,
	SHAKE ,
	FIX ,
	SHAKE_FOLLOW,
	START_ANIM,
	START_STAY,
	START_ANIM_END
}


/// <summary>
/// Values run Running 1, Jumping 2, Attacking 3 and Injuring 4, so an unset field of this type
/// reads as 0, which is none of these.
/// </summary>
public enum CharacterState
{
	Running = 1,
	Jumping ,
	Attacking ,
	Injuring ,
}


public enum CoinListID
{
	COINLIST_ID_01 = 1,
	COINLIST_ID_02 = 2,
	COINLIST_ID_03 = 3,
}



public enum CoinListType
{
	COINLIST_STRAIGHT = 1,
	COINLIST_CURVE = 2,
}




public enum CoinState
{
	Coin_Wait = 1,
	Coin_Sorb,
}




/// <summary>
/// The implicit members count on from Gold_01 = 1, which gives Gold_04 the value 4, DoubleCoins 5,
/// DoubleSoul 6 and Dash 7.
/// </summary>
public enum DAILY_LOGIN_ITEM_TYPE
{
	Daily_Login_Item_None = 0,
	Daily_Login_Item_Gold_01 = 1,
	Daily_Login_Item_Gold_02,
	Daily_Login_Item_Gold_03,
	Daily_Login_Item_Gold_04,
	Daily_Login_Item_01_DoubleCoins,
	Daily_Login_Item_02_DoubleSoul,
	Daily_Login_Item_03_Dash,
	
};



public enum DEATH_TYPE
{
	BURN = 0,
	MONSTER = 1,
	BLOCK = 2,
}




public enum EFFECT_TYPE
{
	EFFECT_BASE = 0,
	EFFECT_BLOOD = 1,
	EFFECT_PICK = 2,
	EFFECT_HIT = 3,
	EFFECT_REVIVE = 4,
	EFFECT_DEATH_HURT = 5,
	EFFECT_DEATH_DIE = 6,
	EFFECT_MAGICIAN_FIRE = 7,
	EFFECT_MAGICIAN_ICE = 8,
	EFFECT_MAGICIAN_HOLY = 9,
	EFFECT_DOOR_BROKEN = 10,
};




/// <summary>
/// The members after Item_Dash = 1 take the values 2 through 7, ending with Item_BoostAhead at 7.
/// </summary>
public enum Item_Type
{
	Item_Magnet = 0,
	Item_Dash = 1,
	Item_Treasure,
	Item_Spin,
	Item_Multi,
	Item_DoubleCoins,
	Item_DoubleSoul,
	Item_BoostAhead,
	
};




public enum MACHINE_STATE
{
	SLOT_STOP = 0,
	SLOT_SPIN,
	SLOT_SLOW,
	SLOT_DISPLAY,
	SLOT_BEGINNING,
};



public enum OrnamentID
{
	ORNAMENT_01 = 1,
	ORNAMENT_02 = 2,
}




public enum PANEL_FOLD_STATE
{
	FOLD = 1,
	UNFOLD,
};



public enum ROLE_ACTION
{
	ACTION_NONE = 0,
	ACTION_JUMP = 1,
	ACTION_TURN_LEFT = 2,
	ACTION_TURN_RIGHT = 3,
	ACTION_ATTACK = 4,
}





/// <summary>
/// ROAD_TUTORIAL (4) and ROAD_VERYHARD (5) come after ROAD_HARD (3), so comparing levels by value
/// ranks tutorial roads above hard ones.
/// </summary>
public enum RoadHardLevel
{
	ROAD_SIMPLE = 1,
	ROAD_NORMAL = 2,
	ROAD_HARD ,
	ROAD_TUTORIAL ,
	ROAD_VERYHARD ,
}




/// <summary>
/// The groups sit in separate thousands: Blue 1 to 61, High 1001 to 1039, Low 2001 to 2042 and
/// Tutorial 3001 to 3027, so integer division by 1000 gives 0, 1, 2 or 3 for the group.
/// </summary>
public enum RoadID
{
	RoadID_None = 1,
	
	/// <summary>
	/// RoadID_None and RoadID_Blue_01 both have the value 1, so a switch cannot hold separate case
	/// labels for them, and converting 1 to a name may yield either one.
	/// </summary>
	RoadID_Blue_01 = 1,
	RoadID_Blue_02,
	RoadID_Blue_03,
	RoadID_Blue_04,
	RoadID_Blue_05,
	RoadID_Blue_06,
	RoadID_Blue_07,
	RoadID_Blue_08,
	RoadID_Blue_09,
	RoadID_Blue_10,
	RoadID_Blue_11,
	RoadID_Blue_12,
	RoadID_Blue_13,
	RoadID_Blue_14,
	RoadID_Blue_15,
	RoadID_Blue_16,
	RoadID_Blue_17,
	RoadID_Blue_18,
	RoadID_Blue_19,
	RoadID_Blue_20,
	RoadID_Blue_21,
	RoadID_Blue_22,
	RoadID_Blue_23,
	RoadID_Blue_24,
	RoadID_Blue_25, 
	RoadID_Blue_26,
	RoadID_Blue_27,
	RoadID_Blue_28,
	RoadID_Blue_29,
	RoadID_Blue_30,
	RoadID_Blue_31,
	RoadID_Blue_32,
	RoadID_Blue_33,
	RoadID_Blue_34,
	RoadID_Blue_35,
	RoadID_Blue_36,
	RoadID_Blue_37,
	RoadID_Blue_38,
	RoadID_Blue_39,
	RoadID_Blue_40,
	RoadID_Blue_41,
	RoadID_Blue_42,
	RoadID_Blue_43,
	RoadID_Blue_44,
	RoadID_Blue_45,
	RoadID_Blue_46,
	RoadID_Blue_47,
	RoadID_Blue_48,
	RoadID_Blue_49,
	RoadID_Blue_50,
	RoadID_Blue_51,
	RoadID_Blue_52,
	RoadID_Blue_53,
	RoadID_Blue_54,
	RoadID_Blue_55,
	RoadID_Blue_56,
	RoadID_Blue_57,
	RoadID_Blue_58,
	RoadID_Blue_59,
	RoadID_Blue_60,
	RoadID_Blue_61,
	
	
	RoadID_High_01 = 1001,
	RoadID_High_02,
	RoadID_High_03,
	RoadID_High_04,
	RoadID_High_05,
	RoadID_High_06,
	RoadID_High_07,
	RoadID_High_08,
	RoadID_High_09,
	RoadID_High_10,
	RoadID_High_11,
	RoadID_High_12,
	RoadID_High_13,
	RoadID_High_14,
	RoadID_High_15,
	RoadID_High_16,
	RoadID_High_17,
	RoadID_High_18,
	RoadID_High_19,
	RoadID_High_20,
	RoadID_High_21,
	RoadID_High_22,
	RoadID_High_23,
	RoadID_High_24,
	RoadID_High_25,
	RoadID_High_26,
	RoadID_High_27,
	RoadID_High_28,
	RoadID_High_29,
	RoadID_High_30,
	RoadID_High_31,
	RoadID_High_32,
	RoadID_High_33,
	RoadID_High_34,
	RoadID_High_35,
	RoadID_High_36,
	RoadID_High_37,
	RoadID_High_38,
	RoadID_High_39,
	
	RoadID_Low_01 = 2001,
	RoadID_Low_02,
	RoadID_Low_03,
	RoadID_Low_04,
	RoadID_Low_05,
	RoadID_Low_06,
	RoadID_Low_07,
	RoadID_Low_08,
	RoadID_Low_09,
	RoadID_Low_10,
	RoadID_Low_11,
	RoadID_Low_12,
	RoadID_Low_13,
	RoadID_Low_14,
	RoadID_Low_15,
	RoadID_Low_16,
	RoadID_Low_17,
	RoadID_Low_18,
	RoadID_Low_19,
	RoadID_Low_20,
	RoadID_Low_21,
	RoadID_Low_22,
	RoadID_Low_23,
	RoadID_Low_24,
	RoadID_Low_25,
	RoadID_Low_26,
	RoadID_Low_27,
	RoadID_Low_28,
	RoadID_Low_29,
	RoadID_Low_30,
	RoadID_Low_31,
	RoadID_Low_32,
	RoadID_Low_33,
	RoadID_Low_34,
	RoadID_Low_35,
	RoadID_Low_36,
	RoadID_Low_37,
	RoadID_Low_38,
	RoadID_Low_39,
	RoadID_Low_40,
	RoadID_Low_41,
	RoadID_Low_42,
	
	RoadID_Tutorial_01 = 3001,
	RoadID_Tutorial_02,
	RoadID_Tutorial_03,
	RoadID_Tutorial_04,
	RoadID_Tutorial_05,
	RoadID_Tutorial_06,
	RoadID_Tutorial_07,
	RoadID_Tutorial_08,
	RoadID_Tutorial_09,
	RoadID_Tutorial_10,
	RoadID_Tutorial_11,
	RoadID_Tutorial_12,
	RoadID_Tutorial_13,
	RoadID_Tutorial_14,
	RoadID_Tutorial_15,
	RoadID_Tutorial_16,
	RoadID_Tutorial_17,
	RoadID_Tutorial_18,
	RoadID_Tutorial_19,
	RoadID_Tutorial_20,
	RoadID_Tutorial_21,
	RoadID_Tutorial_22,
	RoadID_Tutorial_23,
	RoadID_Tutorial_24,
	RoadID_Tutorial_25,
	RoadID_Tutorial_26,
	RoadID_Tutorial_27,
}




public enum RoadShapeType
{
	ROAD_NONE = 0,
	ROAD_WALL =1,
	ROAD_HIGH = 2,
	ROAD_LOW = 3,
	
	ROAD_WALL_TO_HIGH = 4,
	ROAD_HIGH_TO_WALL = 5,
	ROAD_WALL_TO_LOW = 6,
	ROAD_LOW_TO_WALL = 7,
}




/// <summary>
/// ROAD_BOTH_TURN (3) equals ROAD_LEFT | ROAD_RIGHT numerically, although the type has no Flags
/// attribute.
/// </summary>
public enum RoadType
{
	ROAD_NONE = 0,
	ROAD_LEFT = 1,
	ROAD_RIGHT = 2,
	ROAD_BOTH_TURN = 3,
}




public enum RoleSkill
{
	ROLE_LIFE = 1,
	ROLE_POWER = 2,
	ROLE_SOUL =3,
}



public enum RoleType
{
	NONE = 0,
	MAN_HERO = 1,
	GIRL_HERO = 2,
	/// <summary>
	/// GIRL_DANCER takes 3 from the preceding GIRL_HERO = 2, which fills the gap before
	/// MAN_MAGICIAN = 4.
	/// </summary>
	GIRL_DANCER ,
	MAN_MAGICIAN = 4,
	DEMON_HERO = 5,
	ROBOT_HERO = 6,
}



public enum SLOT_ITEM
{
	DASH = 0,
	MONEY_LARGE = 1,
	REVIVE = 2,
	MONEY_SMALL = 3,
	DOUBLE_SOUL = 4,
	DOUBLE_COIN = 5,
	NOTHING = 6,
}
