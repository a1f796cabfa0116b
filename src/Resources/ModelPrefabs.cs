using UnityEngine;

//<summary>
//Prefab makers of the boat preview models (Model/Core, ObjectManage.CreateBoatModel):
//a ModelControl on the root, its upper and lower hull parts with their renderers.
//</summary>
public static class ModelPrefabs
{
	static GameObject Boat(string strName)
	{
		return Parts.Hull(new GameObject(strName), "Hull_Upper", "Hull_Lower").gameObject;
	}

	[Prefab("Model/Core/Type_Base_A00_C")]
	static GameObject BoatA()
	{
		return Boat("Type_Base_A00_C");
	}

	[Prefab("Model/Core/Type_Base_B00_C")]
	static GameObject BoatB()
	{
		return Boat("Type_Base_B00_C");
	}

	[Prefab("Model/Core/Type_Base_C00_C")]
	static GameObject BoatC()
	{
		return Boat("Type_Base_C00_C");
	}

	[Prefab("Model/Core/Type_Base_D00_C")]
	static GameObject BoatD()
	{
		return Boat("Type_Base_D00_C");
	}

	[Prefab("Model/Core/Type_Base_E00_C")]
	static GameObject BoatE()
	{
		return Boat("Type_Base_E00_C");
	}
}
