/*
 * PVP mask bits and two attack models built as the complement of chosen bits.
 */
namespace LANRAREL
{
	public class PVP_MASK
	{
		public static readonly sbyte PVPMASK_NONE	= 0;
		public static readonly sbyte PVPMASK_WHITE	= 0x0001;
		public static readonly sbyte PVPMASK_RED	= 0x0002;
		public static readonly sbyte PVPMASK_TEAM	= 0x0004;
		public static readonly sbyte PVPMASK_LEAGUE     = 0x0008;
		
		/// <summary>
		/// All four bits, 0x0F, which is 15.
		/// </summary>
		public static readonly sbyte PVPMASK_ALL =
		(sbyte)(
			PVPMASK_WHITE | PVPMASK_RED | PVPMASK_TEAM | PVPMASK_LEAGUE
		);
	}

	public class PVP_ATTACK_MODEL
	{
		/// <summary>
		/// ~(0x01|0x04|0x08) = ~0x0D, i.e. bit 0x02 (RED) and all bits above 0x08 set, which is -14
		/// as an sbyte.
		/// </summary>
		public static readonly sbyte PVPMODEL_JUSTICE	=	(sbyte)~(PVP_MASK.PVPMASK_WHITE | PVP_MASK.PVPMASK_TEAM | PVP_MASK.PVPMASK_LEAGUE);
		/// <summary>
		/// ~0x0C keeps WHITE and RED and the high bits set, which is -13 as an sbyte.
		/// </summary>
		public static readonly sbyte PVPMODEL_CONSORTIA	=	(sbyte)~(PVP_MASK.PVPMASK_TEAM | PVP_MASK.PVPMASK_LEAGUE);
	} ;
}
