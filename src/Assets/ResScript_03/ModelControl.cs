using UnityEngine;

//<summary>
//A boat model: its parts (child models) with their renderers.
//Part 0 is the upper hull, 1 the lower hull; the callers paint the last part like the lower one.
//</summary>
public class ModelControl : DestroyerIt
{
	public GameObject[] m_arrayChildModel;
	public MeshRenderer[] m_arrayChildMeshRender;

	public void SetColor(int iPart, Color color)
	{
		Material material = GetPartMaterial(iPart);
		if (material != null)
		{
			material.color = color;
		}
	}

	//hull texture iTextureID (the one the texture-select tiles show)
	public void SetTexture(int iPart, int iTextureID)
	{
		Material material = GetPartMaterial(iPart);
		if (material != null)
		{
			material.SetTexture("_MainTex", ObjectManage.g_ObjectManage.LoadBoatTexture(iTextureID));
		}
	}

	public void Show(bool bShow)
	{
		for (int i = 0; i < m_arrayChildMeshRender.Length; i++)
		{
			if (m_arrayChildMeshRender[i] != null) m_arrayChildMeshRender[i].enabled = bShow;
		}
		for (int i = 0; i < m_arrayChildModel.Length; i++)
		{
			if (m_arrayChildModel[i] != null && m_arrayChildModel[i].renderer != null) m_arrayChildModel[i].renderer.enabled = bShow;
		}
	}

	//the part's first material: its renderer in m_arrayChildMeshRender, else the child model's
	Material GetPartMaterial(int iPart)
	{
		Renderer renderer = null;
		if (iPart >= 0 && iPart < m_arrayChildMeshRender.Length) renderer = m_arrayChildMeshRender[iPart];
		if (renderer == null && iPart >= 0 && iPart < m_arrayChildModel.Length && m_arrayChildModel[iPart] != null) renderer = m_arrayChildModel[iPart].renderer;
		if (renderer == null || renderer.materials == null || renderer.materials.Length == 0)
		{
			return null;
		}
		return renderer.materials[0];
	}
}
