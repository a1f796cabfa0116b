using UnityEngine;

//<summary>
//A boat model: its parts (child models), m_arrayChildMeshRender[i] being part i's renderer.
//Part 0 is the upper hull, 1 the lower hull; the callers paint the last part like the lower one.
//</summary>
public class ModelControl : DestroyerIt
{
	public GameObject[] m_arrayChildModel;
	public MeshRenderer[] m_arrayChildMeshRender;

	public void SetColor(int iPart, Color color)
	{
		// Only the first material of the part is tinted. Renderer.materials returns per-renderer
		// instances.
		m_arrayChildMeshRender[iPart].materials[0].color = color;
	}

	//hull texture iTextureID (the one the texture-select tiles show)
	public void SetTexture(int iPart, int iTextureID)
	{
		m_arrayChildMeshRender[iPart].materials[0].SetTexture("_MainTex", ObjectManage.g_ObjectManage.LoadBoatTexture(iTextureID));
	}

	public void Show(bool bShow)
	{
		// Hides only the renderers; the part objects stay active.
		foreach (MeshRenderer renderer in m_arrayChildMeshRender)
		{
			renderer.enabled = bShow;
		}
	}
}
