/*
 * Draws a string with Unity's immediate-mode GUI by mapping each character to its own texture and
 * stretching it over a fixed-size cell, with the whole run rotated about a pivot. Awake fills four
 * lookup strings and stores this instance in a static field. DrawText reads positions from that
 * static instance's Index_ methods and uses them to index the matching texture arrays. A character
 * is tried as uppercase, then lowercase, then digit, then symbol, and iType picks which of the two
 * texture sets (A, B) is drawn and in what order.
 */
using System;
using UnityEngine;

public class AlphaNum : MonoBehaviour
{
	/// <summary>
	/// Each texture array must follow the order of its lookup string, so m_arrayAlpha_LA[i] is the
	/// glyph for m_strAlpha_L[i]. That means every array needs at least as many entries as its
	/// string has characters.
	/// </summary>
	public Texture[] m_arrayAlpha_LA;
	public Texture[] m_arrayAlpha_SA;
	public Texture[] m_arrayNumber_A;
	public Texture[] m_arrayOther_A;
	public Texture[] m_arrayAlpha_LB;
	public Texture[] m_arrayAlpha_SB;
	public Texture[] m_arrayNumber_B;
	public Texture[] m_arrayOther_B;
	/// <summary>
	/// Awake overwrites these lookup strings, so any value assigned before Awake runs does not
	/// persist.
	/// </summary>
	public string m_strAlpha_L;
	public string m_strAlpha_S;
	public string m_strAlpha_Number;
	public string m_strAlpha_Other;
	protected Vector2 vecWork = default(Vector2);
	protected Rect rectWork = default(Rect);
	/// <summary>
	/// Set in Awake. DrawText reads glyph arrays through this static field rather than through
	/// this, so when several instances exist, the last one to run Awake supplies every texture.
	/// </summary>
	public static AlphaNum g_AlphaNum;
	public AlphaNum()
	{
	}
	private void Awake()
	{
		this.m_strAlpha_L = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		this.m_strAlpha_S = "abcdefghijklmnopqrstuvwxyz";
		this.m_strAlpha_Number = "0123456789";
		this.m_strAlpha_Other = ".!-/+_[]()%";
		this.vecWork = default(Vector2);
		this.rectWork = default(Rect);
		AlphaNum.g_AlphaNum = this;
	}
	/// <summary>
	/// Returns the character's position in the uppercase string, or -1 if it is absent. The match
	/// is case-sensitive, so 'C' gives 2 and 'c' gives -1.
	/// </summary>
	public int Index_Alpha_L(char cData)
	{
		return this.m_strAlpha_L.IndexOf(cData);
	}
	public int Index_Alpha_S(char cData)
	{
		return this.m_strAlpha_S.IndexOf(cData);
	}
	public int Index_Other(char cData)
	{
		return this.m_strAlpha_Other.IndexOf(cData);
	}
	public int Index_Number(char cData)
	{
		return this.m_strAlpha_Number.IndexOf(cData);
	}
	/// <summary>
	/// Each character fills a cell the size of rectBase, and cells step right by fOffset. iType 0
	/// draws set A in colorF and 1 draws set B in colorB. iType 2 draws B in colorF, then A in
	/// colorB on top, and 3 draws A in colorF, then B in colorB. With any other iType nothing is
	/// drawn, but the cell still advances.
	/// </summary>
	public void DrawText(Rect rectBase, float fOffset, int iType, float fRotate, Color colorF, Color colorB, string strText)
	{
		int i = 0;
		float fUpperY = 0f;
		// Lowercase glyphs drop by 5/48 of the cell height, so a height of 48 gives 5 and a height
		// of 24 gives 2.5.
		float fLowerY = 5f * (rectBase.height / 48f);
		float fNumberY = 0f;
		this.vecWork.Set(rectBase.x + rectBase.width / 2f, rectBase.y + rectBase.height / 2f);
		// The pivot is the centre of the first cell, taken before x is shifted. The rotation
		// changes GUI.matrix for every glyph drawn after it.
		GUIUtility.RotateAroundPivot(fRotate, this.vecWork);
		// Subtracting fOffset first means the add at the top of the loop leaves the first
		// character at the original x. For example, with x=100 and fOffset=20, characters land at
		// 100, 120 and 140.
		rectBase.x -= fOffset;
		while (i < strText.Length)
		{
			rectBase.x += fOffset;
			int iIndex = AlphaNum.g_AlphaNum.Index_Alpha_L(strText[i]);
			if (iIndex >= 0)
			{
				this.rectWork = rectBase;
				this.rectWork.y = this.rectWork.y + fUpperY;
				switch (iType)
				{
				case 0:
					GUI.color = colorF;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[iIndex], ScaleMode.StretchToFill);
					break;
				case 1:
					GUI.color = colorB;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[iIndex], ScaleMode.StretchToFill);
					break;
				case 2:
					GUI.color = colorF;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[iIndex], ScaleMode.StretchToFill);
					GUI.color = colorB;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[iIndex], ScaleMode.StretchToFill);
					break;
				case 3:
					GUI.color = colorF;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[iIndex], ScaleMode.StretchToFill);
					GUI.color = colorB;
					GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[iIndex], ScaleMode.StretchToFill);
					break;
				}
			}
			else
			{
				iIndex = AlphaNum.g_AlphaNum.Index_Alpha_S(strText[i]);
				if (iIndex >= 0)
				{
					this.rectWork = rectBase;
					this.rectWork.y = this.rectWork.y + fLowerY;
					switch (iType)
					{
					case 0:
						GUI.color = colorF;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[iIndex], ScaleMode.StretchToFill);
						break;
					case 1:
						GUI.color = colorB;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[iIndex], ScaleMode.StretchToFill);
						break;
					case 2:
						GUI.color = colorF;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[iIndex], ScaleMode.StretchToFill);
						GUI.color = colorB;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[iIndex], ScaleMode.StretchToFill);
						break;
					case 3:
						GUI.color = colorF;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[iIndex], ScaleMode.StretchToFill);
						GUI.color = colorB;
						GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[iIndex], ScaleMode.StretchToFill);
						break;
					}
				}
				else
				{
					iIndex = AlphaNum.g_AlphaNum.Index_Number(strText[i]);
					if (iIndex >= 0)
					{
						this.rectWork = rectBase;
						this.rectWork.y = this.rectWork.y + fNumberY;
						switch (iType)
						{
						case 0:
							GUI.color = colorF;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_A[iIndex], ScaleMode.StretchToFill);
							break;
						case 1:
							GUI.color = colorB;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_B[iIndex], ScaleMode.StretchToFill);
							break;
						case 2:
							GUI.color = colorF;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_B[iIndex], ScaleMode.StretchToFill);
							GUI.color = colorB;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_A[iIndex], ScaleMode.StretchToFill);
							break;
						case 3:
							GUI.color = colorF;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_A[iIndex], ScaleMode.StretchToFill);
							GUI.color = colorB;
							GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayNumber_B[iIndex], ScaleMode.StretchToFill);
							break;
						}
					}
					else
					{
						// Symbols use the unshifted y. A character that is in none of the four
						// strings draws nothing but still takes up a cell, which leaves a gap.
						iIndex = AlphaNum.g_AlphaNum.Index_Other(strText[i]);
						if (iIndex >= 0)
						{
							this.rectWork = rectBase;
							switch (iType)
							{
							case 0:
								GUI.color = colorF;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_A[iIndex], ScaleMode.StretchToFill);
								break;
							case 1:
								GUI.color = colorB;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_B[iIndex], ScaleMode.StretchToFill);
								break;
							case 2:
								GUI.color = colorF;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_B[iIndex], ScaleMode.StretchToFill);
								GUI.color = colorB;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_A[iIndex], ScaleMode.StretchToFill);
								break;
							case 3:
								GUI.color = colorF;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_A[iIndex], ScaleMode.StretchToFill);
								GUI.color = colorB;
								GUI.DrawTexture(this.rectWork, AlphaNum.g_AlphaNum.m_arrayOther_B[iIndex], ScaleMode.StretchToFill);
								break;
							}
						}
					}
				}
			}
			i++;
		}
		// Reverses the earlier rotation so later GUI drawing is not rotated. GUI.color keeps the
		// last colour that was set.
		GUIUtility.RotateAroundPivot(-fRotate, this.vecWork);
	}
}
