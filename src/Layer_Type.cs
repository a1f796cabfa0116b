/*
 * Names the layer indices the game uses and derives single-bit masks from them for physics
 * queries. Init_Type must run before any mask is read, because the static masks are 0 until then
 * and a 0 mask makes Physics.Raycast hit nothing. Both predicates take a layer index such as
 * GameObject.layer, not a mask.
 */
using UnityEngine;

public class Layer_Type
{
	public const int			Layer_Earth = 8;
	public const int			Layer_Water = 9;
	public const int			Layer_UserBoat = 10;
	public const int			Layer_CheckPoint = 11;
	public const int			Layer_Particle = 12;
	public const int			Layer_Edge = 14;
	
	public const int			Layer_Boat1 = 16;
	public const int			Layer_Boat2 = 17;
	public const int			Layer_Boat3 = 18;
	public const int			Layer_Boat4 = 19;
	public const int			Layer_Boat5 = 20;
	
	public static int				LayerMask_Earth;
	public static int				LayerMask_Water;
	public static int				LayerMask_UserBoat;
	public static int				LayerMask_CheckPoint;
	public static int				LayerMask_Particle;
	public static int				LayerMask_Edge;
	
	public static int				LayerMask_Boat1;
	public static int				LayerMask_Boat2;
	public static int				LayerMask_Boat3;
	public static int				LayerMask_Boat4;
	public static int				LayerMask_Boat5;
	
	public static int				LayerMask_HitTarget;

	public static void Init_Type()
	{
		LayerMask_Earth = ( 1 << Layer_Earth );
		LayerMask_Water = ( 1 << Layer_Water );
		LayerMask_UserBoat = ( 1 << Layer_UserBoat );
		LayerMask_CheckPoint = ( 1 << Layer_CheckPoint );
		LayerMask_Particle = ( 1 << Layer_Particle );
		
		LayerMask_Boat1 = ( 1 << Layer_Boat1 );
		LayerMask_Boat2 = ( 1 << Layer_Boat2 );
		LayerMask_Boat3 = ( 1 << Layer_Boat3 );
		LayerMask_Boat4 = ( 1 << Layer_Boat4 );
		LayerMask_Boat5 = ( 1 << Layer_Boat5 );
		
		LayerMask_Edge = ( 1 << Layer_Edge );
		
		// The bits are distinct, so addition works as OR: Earth, Edge and the five boat layers
		// give 2048256, and Water, UserBoat, CheckPoint and Particle are left out.
		LayerMask_HitTarget = LayerMask_Earth + LayerMask_Edge + 
							LayerMask_Boat1 + LayerMask_Boat2 + LayerMask_Boat3 + LayerMask_Boat4 + LayerMask_Boat5;
	}
	
	/// <summary>
	/// Accepts Earth, UserBoat and Edge; IsRayTarget accepts the same set without Edge.
	/// </summary>
	public static bool IsRayTarget_Hit( int iLayer )
	{
		switch( iLayer )
		{
		case Layer_Earth:
		case Layer_UserBoat:
		case Layer_Edge:
			return true;
		}
		
		return false;
	}
	
	public static bool IsRayTarget( int iLayer )
	{
		switch( iLayer )
		{
		case Layer_Earth:
		case Layer_UserBoat:
			return true;
		}
		
		return false;
	}
}
