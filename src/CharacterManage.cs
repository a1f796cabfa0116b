/*
 * Builds per-character tables for 52 face IDs and uses them to generate rival characters into
 * MasterControl.g_MasterControl.m_arrayCharacterParam. Init_Data must run before anything else: it
 * publishes the instance through the static g_CharacterManage, fills the boat-type, experience,
 * stage-balance, tuning, force, pattern and color tables, builds a 78-entry palette, and then
 * folds the fifth stage share into the first four. SelectCharacterID and SelectNewComer pick face
 * IDs from those tables with Unity's Random. MakeCharacterFromFaceID turns one face ID into a
 * filled character slot: stats, texture, name glyphs, colors and stage experience. Color choice
 * runs from a per-face scheme code through GetBaseColor and the ColorSelect_* helpers, each of
 * which returns an index into m_arrayColors.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every table is a public array indexed by face ID from 0 to CharacterCount-1. None is allocated
/// until Init_Data runs, so any other member called earlier meets a null array.
/// </summary>
public class CharacterManage
{
	/// <summary>
	/// Length of every per-face table built by the Init_* methods. The selection code handles the
	/// top IDs separately: FindStageTop and FindStageLower skip 49 and above, and
	/// SelectCharacterID's last phase draws only 1 to 47.
	/// </summary>
	public const int	CharacterCount	= 52;//キャラクターモデル数

	//キャラクター補正値
	public int[]		m_arrayCurrentBoatType;
	/// <summary>
	/// Base experience per face. It is multiplied by a stage share to rank faces in FindStageTop
	/// and FindStageLower, and to seed stage experience in SetExp and GetStageExp.
	/// </summary>
	public int[]		m_arrayBaseExp;
	/// <summary>
	/// Each face's share of base experience for stage index 0, with one array per stage index 0 to
	/// 4 of m_arrayStageParam. After ExpConv5to4 the first four arrays sum to 1 for each face, and
	/// the fifth holds only zeros.
	/// </summary>
	public float[]		m_arrayBalanceExp1;
	public float[]		m_arrayBalanceExp2;
	public float[]		m_arrayBalanceExp3;
	public float[]		m_arrayBalanceExp4;
	public float[]		m_arrayBalanceExp5;
	/// <summary>
	/// Base values for GetFloatParam. MakeCharacterFromFaceID stores 1 minus the jittered result as
	/// m_fTuning.
	/// </summary>
	public float[]		m_arrayTuning;
	/// <summary>
	/// Base values for GetFloatParam; the jittered result becomes m_fType_Force.
	/// </summary>
	public float[]		m_arrayForce;
	/// <summary>
	/// Base share of the free ability pool that MakeCharacterFromFaceID gives to control; the rest
	/// goes to course analysis.
	/// </summary>
	public float[]		m_arrayAbilityBalance;
	/// <summary>
	/// Scheme code 0 to 18 that SetColor dispatches on. Any other value leaves the character's
	/// colors unchanged.
	/// </summary>
	public int[]		m_arrayColorSelectType;
	/// <summary>
	/// Hue family code for GetBaseColor. Codes 1 to 12 select a ColorSelect_* helper; 0 or any
	/// other value yields palette index 75.
	/// </summary>
	public int[]		m_arrayBaseColor;
	/// <summary>
	/// Pattern type per face. GetTextureID turns pattern p into one of the texture IDs 4p to 4p+3.
	/// </summary>
	public int[]		m_arrayBasePatternType;

	/// <summary>
	/// Lookup tables keyed by boat type 0 to 4, which are the same codes stored in
	/// m_arrayCurrentBoatType; Init_Data fills both.
	/// </summary>
	public int[]		m_arrayBoatType_2nd;
	public int[]		m_arrayBoatType_3rd;

	/// <summary>
	/// Brightness levels passed to ColorSelect_WB and ColorSelect_BaseColor. GetBaseColor also
	/// derives its iDiff from them.
	/// </summary>
	const int			Light_Hi	= 0;
	const int			Light_Mid	= 1;
	const int			Light_Low	= 2;

	/// <summary>
	/// Palette of 78 colors built in Init_Data. Indices 0 to 71 form four brightness rows of 18,
	/// starting at 0, 18, 36 and 54 with scales 1, 0.8, 0.55 and 0.25. Each row holds six full
	/// hues, then six half-mixed hues, then six whitened hues. Indices 72 to 77 are greys running
	/// from black to white.
	/// </summary>
	public Color[]		m_arrayColors;

	/// <summary>
	/// Init_Data sets this to the instance it is called on, and other code reaches the tables
	/// through it. A later Init_Data call on another instance replaces it.
	/// </summary>
	static public CharacterManage	g_CharacterManage;

	//マネージャー生成時に基本情報を格納する
	public void Init_Data()
	{
		// The order of the calls below matters. ExpConv5to4 needs all five balance arrays from
		// Init_BaseExp, and the palette needs its 78 slots allocated before the SetColor* helpers
		// write into it.
		g_CharacterManage	= this;

		// Both tables map a boat type to another type. 2nd sends 0 to 1, 1 to 2 and 2 to 0, and
		// swaps 3 with 4. 3rd sends 0, 1 and 3 to 2, and sends 2 and 4 to 0.
		m_arrayBoatType_2nd	= new int[5];
		m_arrayBoatType_3rd	= new int[5];

		//0 :マジミドル
		//1 :マジアップ
		//2 :マジフランク
		//3 :パイラ
		//4 :パイタイ

		//2対2の場合（相手が２人とも同じタイプなら、2nd、違うなら3rdを使えばいい）
		m_arrayBoatType_2nd[0]	=	1;
		m_arrayBoatType_2nd[1]	=	2;
		m_arrayBoatType_2nd[2]	=	0;
		m_arrayBoatType_2nd[3]	=	4;
		m_arrayBoatType_2nd[4]	=	3;

		//4対1の場合（相手が４人で、自分が１人ならこの結果を使えば良し、4対0の場合は2ndと同じ）
		m_arrayBoatType_3rd[0]	=	2;
		m_arrayBoatType_3rd[1]	=	2;
		m_arrayBoatType_3rd[2]	=	0;
		m_arrayBoatType_3rd[3]	=	2;
		m_arrayBoatType_3rd[4]	=	0;

		//船種の補正値
		Init_BoatType();

		//基本経験値
		Init_BaseExp();

		//チューニングのブレ
		Init_Tuning();

		//操舵力のブレ
		Init_Force();

		//技術振り分けブレ
		Init_AbilityBalance();

		//基本テクスチャパターン
		Init_BasePatternType();

		//基本色
		Init_BaseColor();

		//カラー選択タイプ
		Init_ColorSelectType();

		//カラーデータ初期化
		m_arrayColors			=new	Color	[78];

		// Each call writes six consecutive slots, so these twelve calls fill indices 0 to 71.
		// Within each 18-slot row, offset 0 holds full hues, offset 6 half-mixed and offset 12
		// whitened. Because rows repeat every 18 slots, ColorSelect_BaseColor changes brightness
		// by adding or subtracting 18.
		SetColorData			(  0,1f);
		SetColorDataHalf		(  6,1f);
		SetColorData_W			( 12,1f);

		SetColorData			( 18,0.8f);
		SetColorDataHalf		( 24,0.8f);
		SetColorData_W			( 30,0.8f);

		SetColorData			( 36,0.55f);
		SetColorDataHalf		( 42,0.55f);
		SetColorData_W			( 48,0.55f);

		SetColorData			( 54,0.25f);
		SetColorDataHalf		( 60,0.25f);
		SetColorData_W			( 66,0.25f);

		// Fills the greys at 72 to 77. ColorSelect_WB only ever returns indices in this range.
		SetColorGrad			( 72,1f);

		
		
		//5ステージ用を4ステージ用にデータ変換
		ExpConv5to4();
	}

	//次戦、新人候補の顔グラ(10%)
	public void	SelectNewComer(	ref int[]	arrayNewCommer	)
	{
		//現在出場中の、50をドラゴン、51をおにく
		int[]	arrayAlready	= new int[17];
		// Collects the face IDs currently held by parameter slots 1 to 14 and 17 to 19; slots 0,
		// 15 and 16 are not checked. Neither candidate may repeat a face held by one of the listed
		// slots.
		arrayAlready[ 0]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 1].m_iFaceTextureID;
		arrayAlready[ 1]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 2].m_iFaceTextureID;
		arrayAlready[ 2]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 3].m_iFaceTextureID;
		arrayAlready[ 3]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 4].m_iFaceTextureID;
		arrayAlready[ 4]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 5].m_iFaceTextureID;
		arrayAlready[ 5]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 6].m_iFaceTextureID;
		arrayAlready[ 6]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 7].m_iFaceTextureID;
		arrayAlready[ 7]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 8].m_iFaceTextureID;
		arrayAlready[ 8]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[ 9].m_iFaceTextureID;
		arrayAlready[ 9]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[10].m_iFaceTextureID;
		arrayAlready[10]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[11].m_iFaceTextureID;
		arrayAlready[11]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[12].m_iFaceTextureID;
		arrayAlready[12]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[13].m_iFaceTextureID;
		arrayAlready[13]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[14].m_iFaceTextureID;
		arrayAlready[14]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[17].m_iFaceTextureID;
		arrayAlready[15]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[18].m_iFaceTextureID;
		arrayAlready[16]	= MasterControl.g_MasterControl.m_arrayCharacterParam	[19].m_iFaceTextureID;

		bool			bLoop	= true;
		// arrayNewCommer must have at least two entries. Both start at 0 before the draws
		// overwrite them.
		arrayNewCommer[0]	=	0;
		arrayNewCommer[1]	=	0;

		// The integer overload of Random.Range excludes its upper bound, so the walk starts at a
		// face ID from 1 to 50.
		int	iRand	=	Random.Range(1,51);

		while(bLoop)
		{
			// Each pass steps forward by 1 to 8: this line adds 0 to 7, and GetNextFaceID adds its
			// own increment and wraps the result. A face is accepted only when Random.Range(1,100)
			// gives 1 to 9 (9 chances in 99) and the face is not already in use. The loop has no
			// other exit, so it ends only once such a face is drawn.
			iRand	=	GetNextFaceID(iRand+Random.Range(0,8));
			if(Random.Range(1,100)<10	&&	IsInArray(iRand,ref arrayAlready)==false)
			{
				arrayNewCommer[0]	=	iRand;
				bLoop	=	false;
				break;
			}
		}

		bLoop	= true;
		while(bLoop)
		{
			// The second walk continues from the first pick's position with steps of 1 to 13. Its
			// pick must also differ from arrayNewCommer[0].
			iRand	=	GetNextFaceID(iRand+Random.Range(0,13));
			if(Random.Range(1,100)<10	&&	IsInArray(iRand,ref arrayAlready)==false	&&	arrayNewCommer[0]!=iRand)
			{
				arrayNewCommer[1]	=	iRand;
				bLoop	=	false;
				break;
			}
		}
	}

	//宿敵コンプリート度に応じて、出演者を変更する
	int		GetNextFaceID(int	iFaceID)
	{
		// Advances a face ID by one and wraps it according to m_iLevel of parameter slot 0. Below
		// level 8, an ID past 48 wraps to 1. Below 16, an arrival at exactly 49 jumps to 51; below
		// 24 it jumps to 50. From level 24 on, any ID up to 51 is kept. Example at level 10: input
		// 48 becomes 49 and is redirected to 51, while input 55 becomes 56 and wraps to 1. Input
		// 49 becomes 50, which is not redirected, so 50 is returned at that level.
		iFaceID++;
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iLevel<8)
		{
			if(iFaceID>48)
			{
				iFaceID	=	1;
			}
		}
		else	if(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iLevel<16)
		{
			if(iFaceID==49)
			{
				iFaceID	=	51;
			}
			if(iFaceID>51)
			{
				iFaceID	=	1;
			}
		}
		else	if(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iLevel<24)
		{
			if(iFaceID==49)
			{
				iFaceID	=	50;
			}
			if(iFaceID>51)
			{
				iFaceID	=	1;
			}
		}
		else
		{
			if(iFaceID>51)
			{
				iFaceID	=	1;
			}
		}
		// Only an input of -1 arrives here as 0; it is turned into 1.
		if(iFaceID==0)
		{
			iFaceID	=	1;
		}
		return	iFaceID;
	}

	//所持経験値、バランス型を鑑みて、艇ID５体をランダム決定する
	public void	SelectCharacterID(	ref	int[]	arrayCharacter	)
	{
		//1人　次戦
		//9人　宿敵
		//3人　格下
		int[]		arrayTop1		=	new int[8];
		// One list per stage share array 1 to 4. The same buffers are cleared and reused for the
		// bottom-ranked lists further down.
		int[]		arrayTop2		=	new int[8];
		int[]		arrayTop3		=	new int[8];
		int[]		arrayTop4		=	new int[8];

		// Count of filled output slots. The three phases fill indices 0 to 8, then 9 to 11, then
		// the rest, so arrayCharacter needs at least 12 entries.
		int			iCounter	=	0;

		//初期化
		for(int	i=0;i<8;i++)
		{
			arrayTop1[i]	=	0;
			arrayTop2[i]	=	0;
			arrayTop3[i]	=	0;
			arrayTop4[i]	=	0;
		}
		// Zeroing makes every unfilled slot read as face 0, which the Find* lists never offer. As
		// a result, IsInArray rejects only faces actually picked in this call.
		for(int	i=0;i<arrayCharacter.Length;i++)
		{
			arrayCharacter[i]=0;
		}

		// Each list receives the first eight faces from 1 to 48 under the comparer's Desc
		// ordering, scored as base experience times that stage's share.
		FindStageTop(	ref	arrayTop1,	ref m_arrayBalanceExp1);
		FindStageTop(	ref	arrayTop2,	ref m_arrayBalanceExp2);
		FindStageTop(	ref	arrayTop3,	ref m_arrayBalanceExp3);
		FindStageTop(	ref	arrayTop4,	ref m_arrayBalanceExp4);

		int	iRandTop1;
		int	iRandTop2;
		int	iRandTop3;
		int	iRandTop4;
		// Round-robin draw over the four lists, starting with stage 4 and then 3, 2 and 1. Each
		// turn takes a random entry from its list and keeps it only if it is not already chosen,
		// until nine faces are held. The later three turns test iCounter<9 because the ninth slot
		// can be filled partway through a pass; the first turn is covered by the while condition.
		while(iCounter<9)
		{
			iRandTop1	=	Random.Range(0,8);
			if(IsInArray(arrayTop4[iRandTop1],ref	arrayCharacter)==false)
			{
				arrayCharacter[iCounter]	=	arrayTop4[iRandTop1];
				iCounter++;
			}

			iRandTop2	=	Random.Range(0,8);
			if(IsInArray(arrayTop3[iRandTop2],ref	arrayCharacter)==false	&&	iCounter<9)
			{
				arrayCharacter[iCounter]	=	arrayTop3[iRandTop2];
				iCounter++;
			}

			iRandTop3	=	Random.Range(0,8);
			if(IsInArray(arrayTop2[iRandTop3],ref	arrayCharacter)==false	&&	iCounter<9)
			{
				arrayCharacter[iCounter]	=	arrayTop2[iRandTop3];
				iCounter++;
			}

			iRandTop4	=	Random.Range(0,8);
			if(IsInArray(arrayTop1[iRandTop4],ref	arrayCharacter)==false	&&	iCounter<9)
			{
				arrayCharacter[iCounter]	=	arrayTop1[iRandTop4];
				iCounter++;
			}
		}



		//初期化
		for(int	i=0;i<8;i++)
		{
			// Cleared, then refilled with each stage's first eight faces under the comparer's Asc
			// ordering.
			arrayTop1[i]	=	0;
			arrayTop2[i]	=	0;
			arrayTop3[i]	=	0;
			arrayTop4[i]	=	0;
		}

		FindStageLower(	ref	arrayTop1,	ref m_arrayBalanceExp1);
		FindStageLower(	ref	arrayTop2,	ref m_arrayBalanceExp2);
		FindStageLower(	ref	arrayTop3,	ref m_arrayBalanceExp3);
		FindStageLower(	ref	arrayTop4,	ref m_arrayBalanceExp4);

		// Same round-robin as the first phase, adding three more faces to reach twelve. Faces
		// already taken from the top lists are skipped.
		while(iCounter<12)
		{
			iRandTop1	=	Random.Range(0,8);
			if(IsInArray(arrayTop4[iRandTop1],ref	arrayCharacter)==false)
			{
				arrayCharacter[iCounter]	=	arrayTop4[iRandTop1];
				iCounter++;
			}

			iRandTop2	=	Random.Range(0,8);
			if(IsInArray(arrayTop3[iRandTop2],ref	arrayCharacter)==false	&&	iCounter<12)
			{
				arrayCharacter[iCounter]	=	arrayTop3[iRandTop2];
				iCounter++;
			}

			iRandTop3	=	Random.Range(0,8);
			if(IsInArray(arrayTop2[iRandTop3],ref	arrayCharacter)==false	&&	iCounter<12)
			{
				arrayCharacter[iCounter]	=	arrayTop2[iRandTop3];
				iCounter++;
			}

			iRandTop4	=	Random.Range(0,8);
			if(IsInArray(arrayTop1[iRandTop4],ref	arrayCharacter)==false	&&	iCounter<12)
			{
				arrayCharacter[iCounter]	=	arrayTop1[iRandTop4];
				iCounter++;
			}
		}


		//最後の一人は人外以外の一般型から
		int		iRand;
		// Only runs if arrayCharacter is longer than 12. Random.Range(0,49) gives 0 to 48, and 0
		// and 48 are passed over, so only faces 1 to 47 can fill these slots.
		while(iCounter<arrayCharacter.Length)
		{
			iRand	=	Random.Range(0,49);
			if(iRand==0	||	iRand>=48)
			{
				//初音　もしくはドラゴンだったら通過
			}
			else
			if(IsInArray(iRand,ref	arrayCharacter)==false)
			{
				arrayCharacter[iCounter]	=	iRand;
				iCounter++;
			}
		}

		//お互いの比較を行う
		ArrayList		arrayList	=	new ArrayList();
		// Final ordering: each chosen ID is paired with its unweighted base experience, and the
		// whole array is rewritten in the comparer's Desc order. After this, slot order no longer
		// shows which phase picked a face.
		CharacterParamSmall		characletParamSmall;
		for(int	i=0;i<arrayCharacter.Length;i++)
		{
			characletParamSmall			= new CharacterParamSmall();
			characletParamSmall.m_iID	= arrayCharacter[i];
			characletParamSmall.m_fParam= m_arrayBaseExp[characletParamSmall.m_iID];
			arrayList.Add(characletParamSmall);
		}
		CharacterParamCompare	characterParamCompare	=	new CharacterParamCompare();
		characterParamCompare.Desc();
		arrayList.Sort(characterParamCompare);
		for(int	i=0;i<arrayCharacter.Length;i++)
		{
			arrayCharacter[i]=	((CharacterParamSmall)(arrayList[i])).m_iID	;
		}
	}
	//既にリストにあるかどうかのチェック
	bool	IsInArray(int	iData,ref	int[]	arrayData	)
	{
		// Linear search over every slot, including zero-filled ones. The array is only read.
		for(int	i=0;i<arrayData.Length;i++)
		{
			if(arrayData[i]==iData)
			{
				return	true;
			}
		}
		return	false;
	}


	//バランスタイプと割合を鑑みて、ステージ別トップのキャラクターを探し出す
	void	FindStageTop(	ref	int[]		arrayBuffer,	ref	float[]	arrayExp)
	{
		// Scores faces 1 to 48 as m_arrayBaseExp[i] times arrayExp[i], skipping index 0 and 49
		// upwards. Example for face 2 with m_arrayBalanceExp1 after ExpConv5to4 (0.18 + 0.22*0.25
		// = 0.235): 3705 * 0.235 ≈ 870.7. The first arrayBuffer.Length entries of the sorted list
		// are copied out, so the buffer may hold at most 48 entries.
		ArrayList		arrayList	=	new ArrayList();
		CharacterParamSmall		characletParamSmall;

		for(int	i=0;i<arrayExp.Length;i++)
		{
			if(i==0	||	i>=49	)
			{
				continue;
			}
			characletParamSmall			= new CharacterParamSmall();
			characletParamSmall.m_iID	= i;
			characletParamSmall.m_fParam= m_arrayBaseExp[i]*arrayExp[i];
			arrayList.Add(characletParamSmall);
		}
		
		//全キャラクターのリスト作成
		CharacterParamCompare	characterParamCompare	=	new CharacterParamCompare();
		characterParamCompare.Desc();
		arrayList.Sort(characterParamCompare);
		for(int	i=0;i<arrayBuffer.Length;i++)
		{
			arrayBuffer[i]=	((CharacterParamSmall)(arrayList[i])).m_iID	;
		}
	}

	//バランスタイプと割合を鑑みて、ステージ別下位のキャラクターを探し出す
	void	FindStageLower(	ref	int[]		arrayBuffer,	ref	float[]	arrayExp)
	{
		// Scores exactly as FindStageTop does. The only difference is that the comparer is set
		// with Asc() instead of Desc() before sorting.
		ArrayList		arrayList	=	new ArrayList();
		CharacterParamSmall		characletParamSmall;

		for(int	i=0;i<arrayExp.Length;i++)
		{
			if(i==0	||	i>=49	)
			{
				continue;
			}
			characletParamSmall			= new CharacterParamSmall();
			characletParamSmall.m_iID	= i;
			characletParamSmall.m_fParam= m_arrayBaseExp[i]*arrayExp[i];
			arrayList.Add(characletParamSmall);
		}
		
		//全キャラクターのリスト作成
		CharacterParamCompare	characterParamCompare	=	new CharacterParamCompare();
		characterParamCompare.Asc();
		arrayList.Sort(characterParamCompare);
		for(int	i=0;i<arrayBuffer.Length;i++)
		{
			arrayBuffer[i]=	((CharacterParamSmall)(arrayList[i])).m_iID	;
		}
	}



	//コンバート3：ステージ5の経験値を、4ステージにそれぞれ比較して分配する
	void	ExpConv5to4()
	{
		// For each face, a quarter of the stage 5 share is added to stages 1, 2 and 3. Stage 4
		// then becomes 1 minus those three, and stage 5 becomes 0. Example face 0 (0.2
		// everywhere): stages 1 to 3 become 0.25 and stage 4 becomes 0.25. Face 1's table sums to
		// 1.01, so its stage 4 comes out 0.15 rather than 0.10 + 0.06. Either way, the four
		// remaining shares sum to 1 up to float rounding.
		for(int	i=0;i<m_arrayBalanceExp5.Length;i++)
		{
			m_arrayBalanceExp1[i] += m_arrayBalanceExp5[i]*0.25f	;
			m_arrayBalanceExp2[i] += m_arrayBalanceExp5[i]*0.25f	;
			m_arrayBalanceExp3[i] += m_arrayBalanceExp5[i]*0.25f	;
			m_arrayBalanceExp4[i] = 1f - ( m_arrayBalanceExp3[i] + m_arrayBalanceExp2[i] + m_arrayBalanceExp1[i]);
			m_arrayBalanceExp5[i] = 0f;
		}
	}


	//カラーのグラデーション
	void	SetColorGrad(int	iIndex,float	fV)
	{
		// Writes a six-step grey ramp from black at iIndex up to fV at iIndex+5. Only the top step
		// scales with fV; the four middle steps are fixed at 0.18, 0.46, 0.70 and 0.87.
		float	fIn_W;

		fIn_W	=	fV*1.0f;
		m_arrayColors[iIndex+5]		=	new Color(fIn_W,fIn_W,fIn_W,1f);

		fIn_W	=	0.87f;
		m_arrayColors[iIndex+4]		=	new Color(fIn_W,fIn_W,fIn_W,1f);

		fIn_W	=	0.70f;
		m_arrayColors[iIndex+3]		=	new Color(fIn_W,fIn_W,fIn_W,1f);

		fIn_W	=	0.46f;
		m_arrayColors[iIndex+2]		=	new Color(fIn_W,fIn_W,fIn_W,1f);
		
		fIn_W	=	0.18f;
		m_arrayColors[iIndex+1]		=	new Color(fIn_W,fIn_W,fIn_W,1f);

		fIn_W	=	0.00f;
		m_arrayColors[iIndex]		=	new Color(fIn_W,fIn_W,fIn_W,1f);
	}
	//カラー型
	void	SetColorData(int	iIndex,float	fV)
	{
		// Builds six hues from two channel levels: fV for the strong channel or channels and 5% of
		// fV for the rest. The order from iIndex is red only, red+green, green only, green+blue,
		// blue only, red+blue, so hue k sits at the same offset in every row. Example fV 0.8: slot
		// 18 is (0.8, 0.04, 0.04).
		float	fIn_W	=fV*1    ;
		float	fIn_B	=fV*0.05f;
		m_arrayColors[iIndex]		=	new Color(		fIn_W		,	fIn_B		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+1]		=	new Color(		fIn_W		,	fIn_W		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+2]		=	new Color(		fIn_B		,	fIn_W		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+3]		=	new Color(		fIn_B		,	fIn_W		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+4]		=	new Color(		fIn_B		,	fIn_B		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+5]		=	new Color(		fIn_W		,	fIn_B		,	fIn_W		,	1.0f);
	}
	//カラー型（中間色）
	void	SetColorDataHalf(int	iIndex,float	fV)
	{
		// Same six-slot layout, but each hue mixes full, half and 5% levels. Slot iIndex is (fV,
		// fV/2, 0.05fV), and the following slots rotate the three levels across the channels.
		float	fIn_W	=fV*1    ;
		float	fIn_H	=fV*0.5f ;
		float	fIn_B	=fV*0.05f;
		m_arrayColors[iIndex]		=	new Color(		fIn_W		,	fIn_H		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+1]		=	new Color(		fIn_H		,	fIn_W		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+2]		=	new Color(		fIn_B		,	fIn_W		,	fIn_H		,	1.0f);
		m_arrayColors[iIndex+3]		=	new Color(		fIn_B		,	fIn_H		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+4]		=	new Color(		fIn_H		,	fIn_B		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+5]		=	new Color(		fIn_W		,	fIn_B		,	fIn_H		,	1.0f);
	}
	//カラー型（わずかに白を混ぜた色）
	void	SetColorData_W(int	iIndex,float	fV)
	{
		// Same channel pattern as SetColorData but with 0.9fV against 0.5fV, which gives paler
		// colors. Example fV 1: slot 12 is (0.9, 0.5, 0.5).
		float	fIn_W	=fV*0.9f;
		float	fIn_B	=fV*0.5f;

		m_arrayColors[iIndex]		=	new Color(		fIn_W		,	fIn_B		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+1]		=	new Color(		fIn_W		,	fIn_W		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+2]		=	new Color(		fIn_B		,	fIn_W		,	fIn_B		,	1.0f);
		m_arrayColors[iIndex+3]		=	new Color(		fIn_B		,	fIn_W		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+4]		=	new Color(		fIn_B		,	fIn_B		,	fIn_W		,	1.0f);
		m_arrayColors[iIndex+5]		=	new Color(		fIn_W		,	fIn_B		,	fIn_W		,	1.0f);
	}

	
	//テクスチャランダム取得（2,2,2,2 -> 25 50 75 100%の違い）
	public void	SetRandomMake_TextureID(int	iFaceID,int	iCharacterID)
	{
		// Re-rolls only the texture variant. The pattern type is fixed by the face, and
		// GetTextureID picks one of that pattern's four IDs.
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_iTextureID	= GetTextureID(m_arrayBasePatternType[iFaceID]);
	}

	//チューン、最大10で差と異なる効果を出力
	public void	SetRandomMake_Tuning	(int	iFaceID,int	iCharacterID,float	fBalance)
	{
		//基本数値の割合を狭めたら、ハチャメチャ度があがる
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_fTuning	=1f- GetFloatParam(m_arrayTuning[iFaceID],fBalance);
	}
	//操舵力チューン：最大10で差と異なる効果を出力
	public void	SetRandomMake_Force		(int	iFaceID,int	iCharacterID,float	fBalance)
	{
		// Overwrites m_fType_Force with m_arrayForce[iFaceID] jittered by GetFloatParam, using
		// fBalance as the spread. SetRandomMake_Tuning works the same way but stores 1 minus its
		// result.
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_fType_Force		=GetFloatParam(m_arrayForce[iFaceID],fBalance);
	}
	//技術チューン：最大10で差と異なる効果を出力
	public void	SetRandomMake_Ability	(int	iFaceID,int	iCharacterID,float	fBalance)
	{
		// Scales the current control by a random factor in [1-fBalance, 1+fBalance] and clamps the
		// result to 0.4..1. The change is then moved into course analysis, so control plus course
		// analysis keeps its total. Example: control 0.8, fBalance 0.3 and factor 1.3 give 1.04,
		// clamped to 1.0, and course analysis drops by 0.2.
		float	fControl	=	MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_fControl;
		float	fOutputFormula	=	fControl*UnityEngine.Random.Range(1f-fBalance,1f+fBalance);
		if(fOutputFormula	>	1f)
		{
			fOutputFormula	=	1f;
		}
		if(fOutputFormula	<	0.4f)
		{
			fOutputFormula	=	0.4f;
		}

		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_fControl		=	fOutputFormula;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_fCourseAnalysis	+=	(fControl-fOutputFormula);
	}

	//キャラクターの色を再構築
	public void	SetCharacterTexture	(int	iFaceID,int	iCharacterID)
	{
		// Gives the same kind of result as SetRandomMake_TextureID: a fresh random variant of the
		// face's pattern.
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_iTextureID	= GetTextureID(m_arrayBasePatternType[iFaceID]);
	}


	//指定番号からキャラクターを作る
	public void MakeCharacterFromFaceID(int iFaceID, int iCharacterID,string	strName,float fAblilityTotal,float	fParam)
	{
		// Fills slot iCharacterID from the tables of face iFaceID, using fParam as the spread for
		// every GetFloatParam call. fAblilityTotal is split as a fixed 0.25 each for control and
		// course analysis, plus a pool of fAblilityTotal - 0.5 divided by the jittered ability
		// balance. Example: total 1.1 and balance 0.6 give control 0.25 + 0.6*0.6 = 0.61 and
		// course analysis 0.25 + 0.6*0.4 = 0.49, which sum to 1.1. strName needs at least six
		// characters.
		Debug.Log("Face "+iFaceID.ToString()+" Character "+iCharacterID+"Name "+strName);
		float	fBalanceControl		=	GetFloatParam(m_arrayAbilityBalance[iFaceID],	fParam);

		// The free pool. A total below 0.5 makes it negative, which pushes both stats below 0.25.
		float	fBalanceForce		=	fAblilityTotal	-	0.5f;
		float	fTuning				=	1f-GetFloatParam(m_arrayTuning[iFaceID],		fParam);

		//データセットするメソッドに渡す
		SetCharacterDefaultParam(	iCharacterID,
									GetBoatType(iFaceID),								//船種
									strName,											//名前
									GetFloatParam(m_arrayForce		[iFaceID],	fParam),	//パワー
									fTuning,											//適材適所度
									0.25f+(fBalanceForce*fBalanceControl),				//技術(振り分けで使った残り)
									0.25f+(fBalanceForce-(fBalanceForce*fBalanceControl)),	//コース分析(振り分けで使った残り)
									GetTextureID(m_arrayBasePatternType[iFaceID]),		//テクスチャ
									iFaceID												//顔テクスチャ
									);


		//色データセット
		SetColor			(iFaceID,iCharacterID);

		//経験値セット
		SetExp				(iFaceID,	iCharacterID);
	}

	//指定番号の基本経験値を、ばらつきを加えてステージ別の経験値に反映
	void	SetExp				(int	iFaceID,	int	iCharacterID	)
	{
		// Jitters base experience to (0.8 + 0.2r) times itself, with r from the inclusive float
		// range 0 to 4, i.e. 0.8x to 1.6x. Halving then leaves 0.4x to 0.8x. Example: base 3385
		// with r = 1 stays 3385 and is halved to 1692.5; a stage share of 0.25 then stores
		// (int)423.125 = 423.
		float	fExp_Total	=	m_arrayBaseExp[iFaceID];//通年のデータ

		fExp_Total	=	fExp_Total*0.8f+0.2f*Random.Range(0f,4f)*fExp_Total;//ばらつき

		fExp_Total	*=	0.5f;//初期値は半分の経験値。


		//バランスタイプの割合でステージ別に振り分ける
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayStageParam[0].m_iExp	 = (int)	(fExp_Total*m_arrayBalanceExp1[iFaceID]);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayStageParam[1].m_iExp	 = (int)	(fExp_Total*m_arrayBalanceExp2[iFaceID]);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayStageParam[2].m_iExp	 = (int)	(fExp_Total*m_arrayBalanceExp3[iFaceID]);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayStageParam[3].m_iExp	 = (int)	(fExp_Total*m_arrayBalanceExp4[iFaceID]);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayStageParam[4].m_iExp	 = (int)	(fExp_Total*m_arrayBalanceExp5[iFaceID]);

		//レベルアップチェック
		MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].LevelUpCheck();
	}

	//指定キャラクターの、指定ステージの経験値を取得する
	public	int GetStageExp(int	iFaceID	,	int	iStageID)
	{
		// Deterministic counterpart of SetExp: 90% of base experience times the stage share,
		// truncated. Stage IDs outside 0 to 4 fall back to stage 0. Example face 2, stage 0:
		// 3705*0.9 = 3334.5, times 0.235 = 783.6, returned as 783.
		float	fExp_Total	= m_arrayBaseExp[iFaceID] * 0.9f;
		
		switch(iStageID)
		{
		case 0:return	(int)	(fExp_Total*m_arrayBalanceExp1[iFaceID]);
		case 1:return	(int)	(fExp_Total*m_arrayBalanceExp2[iFaceID]);
		case 2:return	(int)	(fExp_Total*m_arrayBalanceExp3[iFaceID]);
		case 3:return	(int)	(fExp_Total*m_arrayBalanceExp4[iFaceID]);
		case 4:return	(int)	(fExp_Total*m_arrayBalanceExp5[iFaceID]);
		}
		return	(int)	(fExp_Total*m_arrayBalanceExp1[iFaceID]);
	}

	/// <summary>
	/// Random.Range(0,99) yields 0 to 98. Dividing by 25 gives variant 0, 1, 2 or 3, covering 25,
	/// 25, 25 and 24 of the 99 values. Example: pattern 5 gives texture IDs 20 to 23.
	/// </summary>
	int		GetTextureID		(int	iBasePattern	)
	{
		return	iBasePattern*4+(Random.Range(0,99)/25);
	}


	
	//パターンやっつけ
	int			Counter_Color(	int	iData	)
	{
		// Position of a palette index inside its block of six hues; for example, 20 gives 2.
		return	iData%6;
	}
	/// <summary>
	/// Assigns two light greys to the lower and upper parts. Random.Range(0,100)&gt;80 holds for 19
	/// of 100 values and decides which part gets the iDiff 0 pick. ColorSelect_WB(Light_Hi,0)
	/// yields 77 or 76 and ColorSelect_WB(Light_Hi,1) yields 76 or 75, so both parts can land on
	/// 76.
	/// </summary>
	void	SetColor_WB_Light(int	iCharacterID	)
	{
		if(Random.Range(0,100)>80)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Hi,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Hi,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
		}
	}
	/// <summary>
	/// In 19% of cases, lower gets a light grey (76 or 77) and upper a dark grey (73 or 74, from
	/// Light_Low with iDiff 1). Otherwise lower gets a mid grey (75 to 77) and upper a light grey.
	/// </summary>
	void	SetColor_WB_Contrast(int	iCharacterID	)
	{
		if(Random.Range(0,100)>80)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
		}
	}
	/// <summary>
	/// Both parts come from the dark end. Light_Low with iDiff 1 gives 73 or 74 and with iDiff 0
	/// gives 72 or 73; the 19% branch only decides which part gets which.
	/// </summary>
	void	SetColor_WB_Dark(int	iCharacterID	)
	{
		if(Random.Range(0,100)>80)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,0)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
		}
	}

	/// <summary>
	/// Turns a face's hue family into a palette index at the requested brightness. iDiff is first
	/// set from iLight: 0 for Light_Hi, 1 for Light_Mid and Light_Low. The family helper then picks
	/// a hue from 0 to 17, and ColorSelect_BaseColor shifts it by whole rows of 18. Example,
	/// Light_Low with hue 4: 4 + 54 - (1 + gap)*18 gives 40, or 22 when gap is 1.
	/// </summary>
	int	GetBaseColor(int	iFaceID,int	iLight,int	iDiff)
	{
		if(iLight==Light_Low)
		{
			iDiff	=	1;
		}
		if(iLight==Light_Hi)
		{
			iDiff	=	0;
		}
		if(iLight==Light_Mid)
		{
			iDiff	=	1;
		}
		int	iColor	=	0;

		switch(m_arrayBaseColor[iFaceID])
		{
			case 1:iColor =ColorSelect_Warm_Pale(	iLight,	iDiff);	break;
			case 2:iColor =ColorSelect_Warm_Primary(iLight,	iDiff);	break;
			case 3:iColor =ColorSelect_Cool_Pale(iLight,	iDiff);	break;
			case 4:iColor =ColorSelect_Cool_Primary(iLight,	iDiff);	break;
			case 5:iColor =ColorSelect_Loud_Primary(iLight,	iDiff);	break;
			case 6:iColor =ColorSelect_Red_Group(iLight,	iDiff);	break;
			case 7:iColor =ColorSelect_Yellow_Group(iLight,	iDiff);	break;
			case 8:iColor =ColorSelect_Cyan_Group(iLight,	iDiff);	break;
			case 9:iColor =ColorSelect_Blue_Group(iLight,	iDiff);	break;
			case 10:iColor=ColorSelect_Orange_Group(iLight,	iDiff);	break;
			case 11:iColor=ColorSelect_H_B_Group(iLight,	iDiff);	break;
			case 12:iColor=ColorSelect_Green_Group(iLight,	iDiff);	break;
			// Family code 0, and any code above 12, takes grey 75.
			default:iColor=75;break;
		}

		// Results at 78 or above are pulled back one row at a time. Light_Mid with iDiff 1 and gap
		// +1 gives hue + 72, so hue 17 lands at 89 and becomes 71. Hue 0 gives 72, which is
		// already below 78 and is returned as it is.
		while(iColor>=m_arrayColors.Length)
		{
			iColor-=18;
		}

		return	iColor;
	}
	/// <summary>
	/// White-based scheme: one part gets a light grey from ColorSelect_WB(Light_Hi,0), 76 or 77,
	/// and the other a bright base color. Random.Range(0,100)&gt;20 holds 79% of the time and then
	/// puts the grey on the lower part.
	/// </summary>
	void	SetColor_W_Light(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
	}
	/// <summary>
	/// Pairs a dark grey with a mid-brightness base color; the grey is 72 or 73 in the 79% branch
	/// and 73 or 74 otherwise. GetBaseColor derives iDiff from the light level, so both branches
	/// draw base colors from the same range.
	/// </summary>
	void	SetColor_W_Middle(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,0)];
		}
	}
	/// <summary>
	/// Same shape as SetColor_W_Middle, but with a dark base color against the dark grey.
	/// </summary>
	void	SetColor_W_Dark(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
		}
	}
	/// <summary>
	/// Grey-based scheme: the grey comes from ColorSelect_WB(Light_Mid,1), 75 to 77, and is paired
	/// with a bright base color. The 79% branch puts the grey on the lower part.
	/// </summary>
	void	SetColor_G_Light(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
	}
	/// <summary>
	/// Mid grey (75 to 77) with a mid-brightness base color, using the same 79/21 split.
	/// </summary>
	void	SetColor_G_Middle(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,0)];
		}
	}
	/// <summary>
	/// Mid grey (75 to 77) with a dark base color.
	/// </summary>
	void	SetColor_G_Dark(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Mid,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
		}
	}
	/// <summary>
	/// Black-based scheme: a dark grey from ColorSelect_WB(Light_Low,1), 73 or 74, paired with a
	/// bright base color. The grey goes on the lower part 79% of the time.
	/// </summary>
	void	SetColor_B_Light(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
		}
	}
	/// <summary>
	/// Dark grey (73 or 74) with a mid-brightness base color.
	/// </summary>
	void	SetColor_B_Middle(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,0)];
		}
	}
	/// <summary>
	/// Dark grey (73 or 74) with a dark base color.
	/// </summary>
	void	SetColor_B_Dark(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[ColorSelect_WB(Light_Low,1)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
		}
	}

	/// <summary>
	/// Returns a random index from the same block of six as iColor, possibly iColor itself. It adds
	/// 0 to 5 and steps back by 6 if the sum crosses into the next block. Example: 16 is in block 2
	/// (12 to 17); adding 4 gives 20 in block 3, so 14 is returned.
	/// </summary>
	int		GetSameColor(int	iColor)
	{
		int	iGroup1	=	iColor/6;
		int	iGroup2	=	iColor+Random.Range(0,6);
		int	iGroup3	=	iGroup2/6;

		if(iGroup1<iGroup3)
		{
			iGroup2-=6;
		}

		return	iGroup2;
	}
	/// <summary>
	/// One bright base color plus a neighbour from its six-hue block, which shares its row and
	/// mixing style. The 79% branch puts the base color below.
	/// </summary>
	void	SetColor_C_SameS_Light(int	iFaceID,int	iCharacterID	)
	{
		int	iBaseColor=GetBaseColor(iFaceID,Light_Hi,0);
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[iBaseColor];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetSameColor(iBaseColor)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[iBaseColor];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetSameColor(iBaseColor)];
		}
	}

	/// <summary>
	/// Same as SetColor_C_SameS_Light, but built around a mid-brightness base color.
	/// </summary>
	void	SetColor_C_SameS_Middle(int	iFaceID,int	iCharacterID	)
	{
		int	iBaseColor=GetBaseColor(iFaceID,Light_Mid,1);
		if(Random.Range(0,100)>20)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[iBaseColor];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetSameColor(iBaseColor)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[iBaseColor];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetSameColor(iBaseColor)];
		}
	}

	/// <summary>
	/// Two separate draws from the face's family, one bright and one dark.
	/// Random.Range(0,100)&gt;30 holds 69% of the time and then puts the bright one on the lower
	/// part.
	/// </summary>
	void	SetColor_C_LightToDark_Chi(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>30)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,1)];
		}
	}
	/// <summary>
	/// Bright and mid-brightness draws from the family, with the same 69/31 split.
	/// </summary>
	void	SetColor_C_LightToDark_Clow_Light(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>30)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
	}
	/// <summary>
	/// Dark and mid-brightness draws from the family.
	/// </summary>
	void	SetColor_C_LightToDark_Clow_Dark(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>30)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
	}
	/// <summary>
	/// Produces the same pair of brightness levels as SetColor_C_LightToDark_Clow_Light.
	/// </summary>
	void	SetColor_C_PaleToDeep_Middle(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>30)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Hi,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
	}
	/// <summary>
	/// Produces the same pair of brightness levels as SetColor_C_LightToDark_Clow_Dark.
	/// </summary>
	void	SetColor_C_PaleToDeep_Dark(int	iFaceID,int	iCharacterID	)
	{
		if(Random.Range(0,100)>30)
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
		else
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorUpper	=	m_arrayColors[GetBaseColor(iFaceID,Light_Low,0)];
			MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_colorLower	=	m_arrayColors[GetBaseColor(iFaceID,Light_Mid,1)];
		}
	}

	//タイプに応じて色を変更する
	public void	SetColor			(int	iFaceID,	int	iCharacterID	)
	{
		// Cases 0 to 2 use greys only and never read the face's base color. Cases 3 to 18 call
		// GetBaseColor with m_arrayBaseColor[iFaceID]. Every scheme writes both m_colorLower and
		// m_colorUpper of the target slot.
		switch(m_arrayColorSelectType[iFaceID])
		{
		//モノクロ明
		case 0:	SetColor_WB_Light	(	iCharacterID	);break;
		//モノクロコントラスト
		case 1:	SetColor_WB_Contrast(	iCharacterID	);break;
		//モノクロ暗
		case 2:	SetColor_WB_Dark	(	iCharacterID	);break;

		//白ベース明
		case 3:	SetColor_W_Light	(	iFaceID,	iCharacterID	);break;
		//白ベース中間
		case 4:	SetColor_W_Middle	(	iFaceID,	iCharacterID	);break;
		//白ベース暗
		case 5:	SetColor_W_Dark		(	iFaceID,	iCharacterID	);break;

		//灰ベース明
		case 6:	SetColor_G_Light	(	iFaceID,	iCharacterID	);break;
		//灰ベース中間
		case 7:	SetColor_G_Middle	(	iFaceID,	iCharacterID	);break;
		//灰ベース暗
		case 8:	SetColor_G_Dark		(	iFaceID,	iCharacterID	);break;

		//黒ベース明
		case 9:	SetColor_B_Light	(	iFaceID,	iCharacterID	);break;
		//黒ベース中間
		case 10:	SetColor_B_Middle	(	iFaceID,	iCharacterID	);break;
		//黒ベース暗
		case 11:	SetColor_B_Dark		(	iFaceID,	iCharacterID	);break;

		//同系色明
		case 12:	SetColor_C_SameS_Light	(	iFaceID,	iCharacterID	);break;
		//同系色中間
		case 13:	SetColor_C_SameS_Middle	(	iFaceID,	iCharacterID	);break;
		//明暗
		case 14:	SetColor_C_LightToDark_Chi	(	iFaceID,	iCharacterID	);break;

		//明と中間
		case 15:	SetColor_C_LightToDark_Clow_Light	(	iFaceID,	iCharacterID	);break;
		//暗と中間
		case 16:	SetColor_C_LightToDark_Clow_Dark	(	iFaceID,	iCharacterID	);break;

		//明と中間
		case 17:	SetColor_C_PaleToDeep_Middle	(	iFaceID,	iCharacterID	);break;
		//暗と中間
		case 18:	SetColor_C_PaleToDeep_Dark	(	iFaceID,	iCharacterID	);break;
		}
	}

	/// <summary>
	/// Picks a grey index from 72 to 77. Light_Hi gives 77 - iDiff, one lower 39% of the time
	/// (Random.Range(0,100)&gt;60). Light_Mid gives 75 + iDiff, one higher for draws under 20 and
	/// one lower for draws over 60. Light_Low gives 72 + iDiff, one higher 29% of the time.
	/// Light_Mid uses the first draw, iRandom, while the other two cases draw again. Any other
	/// iLight returns 75.
	/// </summary>
	int	ColorSelect_WB(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
		int	iGap	=0;


		switch(iLight)
		{
		case	Light_Hi:
			if(Random.Range(0,100)>60){iGap++;}
			return	77-(iDiff+iGap)	;
		case	Light_Mid:
			if(iRandom<20){iGap++;}else
			if(iRandom>60){iGap--;}
			return	75+(iDiff+iGap)	;
		case	Light_Low:
			if(Random.Range(0,100)>70){iGap++;}
			return	72+(iDiff+iGap)	;
		}

		return 75;
	}
	/// <summary>
	/// Places hue iBaseColor (0 to 17) in a brightness row by adding multiples of 18. Light_Hi uses
	/// row iDiff + gap, with gap 1 in 19% of cases. Light_Mid uses row 2 + iDiff + gap, with gap +1
	/// at 20% and -1 at 39%. Light_Low uses row 3 - iDiff - gap, with gap 1 at 29%. With
	/// GetBaseColor's iDiff, bright picks land in rows 0 or 1, mid picks in rows 2 to 4, and dark
	/// picks in rows 2 or 1.
	/// </summary>
	int	ColorSelect_BaseColor(int	iLight,	int iBaseColor,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
		int	iGap	=0;

		switch(iLight)
		{
		case	Light_Hi:
			if(Random.Range(0,100)>80){iGap++;}
			return	(iBaseColor + (iDiff+iGap)*18);
		case	Light_Mid:
			if(iRandom<20){iGap++;}else
			if(iRandom>60){iGap--;}
			return	(iBaseColor + 36 + (iDiff+iGap)*18);
		case	Light_Low:
			if(Random.Range(0,100)>70){iGap++;}
			return	(iBaseColor + 54 - (iDiff+iGap)*18);
		}

		return 75;
	}

	//色とか型とか

	int	ColorSelect_Warm_Pale(int	iLight,	int	iDiff)
	{
		// Chooses among the whitened hues 12, 13 and 14 (38%, 33% and 29%) and passes the pick to
		// ColorSelect_BaseColor. The other family helpers follow the same pattern with their own
		// hues and cut-offs.
		int	iRandom=Random.Range(0,100);
			 if(iRandom<38)	{return	ColorSelect_BaseColor(iLight,12,iDiff)	;}
		else if(iRandom<71)	{return	ColorSelect_BaseColor(iLight,13,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,14,iDiff)	;}
	}
	/// <summary>
	/// Five hues at about 20% each: full hues 0, 1 and 2, and half-mixed hues 6 and 7.
	/// </summary>
	int	ColorSelect_Warm_Primary(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<20)	{return	ColorSelect_BaseColor(iLight, 0,iDiff)	;}
		else if(iRandom<41)	{return	ColorSelect_BaseColor(iLight, 1,iDiff)	;}
		else if(iRandom<61)	{return	ColorSelect_BaseColor(iLight, 2,iDiff)	;}
		else if(iRandom<81)	{return	ColorSelect_BaseColor(iLight, 6,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 7,iDiff)	;}
	}

	/// <summary>
	/// Whitened hues 16, 15 and 17 at 34%, 33% and 33%.
	/// </summary>
	int	ColorSelect_Cool_Pale(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight,16,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight,15,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,17,iDiff)	;}
	}
	/// <summary>
	/// Full hues 3, 4 and 5, and half-mixed hues 8 and 9, at about 20% each.
	/// </summary>
	int	ColorSelect_Cool_Primary(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<20)	{return	ColorSelect_BaseColor(iLight, 3,iDiff)	;}
		else if(iRandom<41)	{return	ColorSelect_BaseColor(iLight, 4,iDiff)	;}
		else if(iRandom<61)	{return	ColorSelect_BaseColor(iLight, 5,iDiff)	;}
		else if(iRandom<81)	{return	ColorSelect_BaseColor(iLight, 8,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 9,iDiff)	;}
	}
	/// <summary>
	/// Hues 0, 1, 6 and 11 at 25%, 26%, 25% and 24%.
	/// </summary>
	int	ColorSelect_Loud_Primary(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<25)	{return	ColorSelect_BaseColor(iLight, 0,iDiff)	;}
		else if(iRandom<51)	{return	ColorSelect_BaseColor(iLight, 1,iDiff)	;}
		else if(iRandom<76)	{return	ColorSelect_BaseColor(iLight, 6,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,11,iDiff)	;}
	}
	/// <summary>
	/// Hue 0 plus half-mixed hues 6 and 11, the two half-mixed slots whose strongest channel is
	/// red.
	/// </summary>
	int	ColorSelect_Red_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 0,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 6,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,11,iDiff)	;}
	}
	/// <summary>
	/// Hue 1 (red plus green) with half-mixed hues 7 and 6.
	/// </summary>
	int	ColorSelect_Yellow_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 1,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 7,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 6,iDiff)	;}
	}
	/// <summary>
	/// Hue 3 (green plus blue) with half-mixed hues 8 and 9.
	/// </summary>
	int	ColorSelect_Cyan_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 3,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 8,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 9,iDiff)	;}
	}
	/// <summary>
	/// Hue 4 (blue only) with half-mixed hues 9 and 10.
	/// </summary>
	int	ColorSelect_Blue_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 4,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 9,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,10,iDiff)	;}
	}
	/// <summary>
	/// Half-mixed hue 6, full hue 1 and half-mixed hue 7.
	/// </summary>
	int	ColorSelect_Orange_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 6,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 1,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 7,iDiff)	;}
	}
	/// <summary>
	/// Draws from the same hues with the same cut-offs as ColorSelect_Cool_Pale.
	/// </summary>
	int	ColorSelect_H_B_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight,16,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight,15,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight,17,iDiff)	;}
	}
	/// <summary>
	/// Hue 2 (green only) with half-mixed hues 7 and 8.
	/// </summary>
	int	ColorSelect_Green_Group(int	iLight,	int	iDiff)
	{
		int	iRandom=Random.Range(0,100);
			 if(iRandom<34)	{return	ColorSelect_BaseColor(iLight, 2,iDiff)	;}
		else if(iRandom<67)	{return	ColorSelect_BaseColor(iLight, 7,iDiff)	;}
		else			   	{return	ColorSelect_BaseColor(iLight, 8,iDiff)	;}
	}


	//パラメータ振り分けの時に使う数値
	float	GetFloatParam(float	fBaseParam	,	float	fParam)
	{
		// Returns fBaseParam * (1 + fParam*(r - 0.5)) with r from Random.Range(0.1f,1f), so the
		// result lies between (1 - 0.4fParam) and (1 + 0.5fParam) times the base. Example: base
		// 0.6 with fParam 0.2 gives 0.552 to 0.66. A zero base or a zero fParam returns the base
		// unchanged.
		return	fBaseParam	+	(Random.Range(0.1f,1f)*fParam	-	fParam*0.5f)*fBaseParam;
	}

	//船種取得
	int			GetBoatType			(int	iFaceID	)
	{
		// Boat type 0 to 4 for the face, as set by Init_BoatType.
		return	m_arrayCurrentBoatType[iFaceID];
	}

	/// <summary>
	/// Copies the given stats into slot iTargetIndex. It then gives each of the first six
	/// characters of strName to m_arrayName[0..5], one character per glyph; Substring throws if the
	/// name has fewer than six characters. The sixth SetText argument runs 0, 18, 36, 54, 70 and
	/// 88, while all other SetText arguments are shared. Every glyph gets opaque white through
	/// SetColor_F and opaque black through SetColor_B.
	/// </summary>
	void	SetCharacterDefaultParam(	int	iTargetIndex,
										int	iBoatType,
										string	strName,
										float	fForce,
										float	fTuning,
										float	fControl,
										float	fCourseAnalysis,
										int		iTextureID,
										int		iFaceTextureID
										)
	{
		//デフォルトの値をデータに反映
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_iBoatType		=	iBoatType;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_fType_Force		=	fForce;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_fTuning			=	fTuning;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_fControl			=	fControl;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_fCourseAnalysis	=	fCourseAnalysis;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_iTextureID		=	iTextureID;
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_iFaceTextureID	=	iFaceTextureID;

		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetText(strName.Substring(0,1),3, 0f,36f,36f, 0.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetText(strName.Substring(1,1),3, 0f,36f,36f,18.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetText(strName.Substring(2,1),3, 0f,36f,36f,36.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetText(strName.Substring(3,1),3, 0f,36f,36f,54.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetText(strName.Substring(4,1),3, 0f,36f,36f,70.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetText(strName.Substring(5,1),3, 0f,36f,36f,88.0f,0f,24f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetColor_F(1f,1f,1f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetColor_B(0f,0f,0f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetColor_B(0f,0f,0f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetColor_B(0f,0f,0f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetColor_B(0f,0f,0f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetColor_B(0f,0f,0f,1f);
		MasterControl.g_MasterControl.m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetColor_B(0f,0f,0f,1f);
	}

	//船種補正値
	void	Init_BoatType	(		)
	{
		// Fills all 52 entries in face order through i++, so adding or removing a line shifts
		// every later face. The values are boat types 0 to 4, the same keys used by
		// m_arrayBoatType_2nd and m_arrayBoatType_3rd.
		int	i=0;
		m_arrayCurrentBoatType	=	new	int[CharacterCount];
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=4	;
		m_arrayCurrentBoatType[i++]=4	;

		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=3	;

		m_arrayCurrentBoatType[i++]=4	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=1	;

		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=1	;

		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=2	;

		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=1	;

		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=4	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=4	;

		m_arrayCurrentBoatType[i++]=3	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=4	;
		m_arrayCurrentBoatType[i++]=0	;

		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=4	;
		m_arrayCurrentBoatType[i++]=1	;

		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=1	;
		m_arrayCurrentBoatType[i++]=0	;
		m_arrayCurrentBoatType[i++]=3	;

		m_arrayCurrentBoatType[i++]=2	;
		m_arrayCurrentBoatType[i++]=4	;
	}
	
	//キャラクター基本経験値
	void	Init_BaseExp()
	{
		// C# has no octal literals, so leading zeros leave these decimal: 03385 is 3385. Face 0
		// has 0, so any score or experience derived from it is 0 whatever share it is multiplied
		// by.
		m_arrayBaseExp	=	new	int[CharacterCount];

		m_arrayBaseExp[0]	=	00000;
		m_arrayBaseExp[1]	=	03385;
		m_arrayBaseExp[2]	=	03705;
		m_arrayBaseExp[3]	=	01762;
		m_arrayBaseExp[4]	=	03385;
		m_arrayBaseExp[5]	=	01650;
		m_arrayBaseExp[6]	=	02511;
		m_arrayBaseExp[7]	=	01541;
		m_arrayBaseExp[8]	=	02511;
		m_arrayBaseExp[9]	=	02648;
		m_arrayBaseExp[10]	=	01541;
		m_arrayBaseExp[11]	=	02377;
		m_arrayBaseExp[12]	=	03870;
		m_arrayBaseExp[13]	=	01998;
		m_arrayBaseExp[14]	=	01140;
		m_arrayBaseExp[15]	=	03543;
		m_arrayBaseExp[16]	=	04565;
		m_arrayBaseExp[17]	=	01762;
		m_arrayBaseExp[18]	=	00960;
		m_arrayBaseExp[19]	=	03231;
		m_arrayBaseExp[20]	=	02788;
		m_arrayBaseExp[21]	=	04038;
		m_arrayBaseExp[22]	=	03080;
		m_arrayBaseExp[23]	=	01235;
		m_arrayBaseExp[24]	=	02121;
		m_arrayBaseExp[25]	=	01878;
		m_arrayBaseExp[26]	=	04933;
		m_arrayBaseExp[27]	=	01650;
		m_arrayBaseExp[28]	=	01048;
		m_arrayBaseExp[29]	=	00876;
		m_arrayBaseExp[30]	=	01650;
		m_arrayBaseExp[31]	=	01333;
		m_arrayBaseExp[32]	=	01235;
		m_arrayBaseExp[33]	=	01435;
		m_arrayBaseExp[34]	=	01048;
		m_arrayBaseExp[35]	=	01762;
		m_arrayBaseExp[36]	=	02121;
		m_arrayBaseExp[37]	=	01541;
		m_arrayBaseExp[38]	=	02932;
		m_arrayBaseExp[39]	=	02648;
		m_arrayBaseExp[40]	=	01878;
		m_arrayBaseExp[41]	=	01333;
		m_arrayBaseExp[42]	=	00795;
		m_arrayBaseExp[43]	=	02247;
		m_arrayBaseExp[44]	=	02377;
		m_arrayBaseExp[45]	=	01140;
		m_arrayBaseExp[46]	=	01998;
		m_arrayBaseExp[47]	=	02247;
		m_arrayBaseExp[48]	=	01435;
		m_arrayBaseExp[49]	=	10177;//ドラゴン
		m_arrayBaseExp[50]	=	03385;//初音
		m_arrayBaseExp[51]	=	01435;//おにく

		
		// All five share tables must exist before Init_Data reaches ExpConv5to4.
		Init_BaseExpBalance_1();
		Init_BaseExpBalance_2();
		Init_BaseExpBalance_3();
		Init_BaseExpBalance_4();
		Init_BaseExpBalance_5();
	}

	//■レーススタートバランスタイプ
	void	Init_BaseExpBalance_1						(		)
	{
		// Stage index 0 share for each face. Across the five tables, face 0 sums to 1.0 and face 1
		// to 1.01; ExpConv5to4 later brings stages 1 to 4 to exactly 1 up to rounding.
		m_arrayBalanceExp1			=	new float[CharacterCount];
		m_arrayBalanceExp1[ 0]		=	0.200f;
		m_arrayBalanceExp1[ 1]		=	0.140f;
		m_arrayBalanceExp1[ 2]		=	0.180f;
		m_arrayBalanceExp1[ 3]		=	0.280f;
		m_arrayBalanceExp1[ 4]		=	0.240f;
		m_arrayBalanceExp1[ 5]		=	0.150f;
		m_arrayBalanceExp1[ 6]		=	0.170f;
		m_arrayBalanceExp1[ 7]		=	0.150f;
		m_arrayBalanceExp1[ 8]		=	0.150f;
		m_arrayBalanceExp1[ 9]		=	0.230f;
		m_arrayBalanceExp1[10]		=	0.170f;
		m_arrayBalanceExp1[11]		=	0.180f;
		m_arrayBalanceExp1[12]		=	0.260f;
		m_arrayBalanceExp1[13]		=	0.150f;
		m_arrayBalanceExp1[14]		=	0.100f;
		m_arrayBalanceExp1[15]		=	0.170f;
		m_arrayBalanceExp1[16]		=	0.240f;
		m_arrayBalanceExp1[17]		=	0.190f;
		m_arrayBalanceExp1[18]		=	0.400f;
		m_arrayBalanceExp1[19]		=	0.200f;
		m_arrayBalanceExp1[20]		=	0.130f;
		m_arrayBalanceExp1[21]		=	0.160f;
		m_arrayBalanceExp1[22]		=	0.300f;
		m_arrayBalanceExp1[23]		=	0.200f;
		m_arrayBalanceExp1[24]		=	0.250f;
		m_arrayBalanceExp1[25]		=	0.250f;
		m_arrayBalanceExp1[26]		=	0.200f;
		m_arrayBalanceExp1[27]		=	0.210f;
		m_arrayBalanceExp1[28]		=	0.180f;
		m_arrayBalanceExp1[29]		=	0.140f;
		m_arrayBalanceExp1[30]		=	0.150f;
		m_arrayBalanceExp1[31]		=	0.150f;
		m_arrayBalanceExp1[32]		=	0.330f;
		m_arrayBalanceExp1[33]		=	0.130f;
		m_arrayBalanceExp1[34]		=	0.190f;
		m_arrayBalanceExp1[35]		=	0.210f;
		m_arrayBalanceExp1[36]		=	0.290f;
		m_arrayBalanceExp1[37]		=	0.250f;
		m_arrayBalanceExp1[38]		=	0.140f;
		m_arrayBalanceExp1[39]		=	0.190f;
		m_arrayBalanceExp1[40]		=	0.210f;
		m_arrayBalanceExp1[41]		=	0.140f;
		m_arrayBalanceExp1[42]		=	0.140f;
		m_arrayBalanceExp1[43]		=	0.150f;
		m_arrayBalanceExp1[44]		=	0.250f;
		m_arrayBalanceExp1[45]		=	0.250f;
		m_arrayBalanceExp1[46]		=	0.190f;
		m_arrayBalanceExp1[47]		=	0.180f;
		m_arrayBalanceExp1[48]		=	0.150f;
		m_arrayBalanceExp1[49]		=	0.200f;
		m_arrayBalanceExp1[50]		=	0.180f;
		m_arrayBalanceExp1[51]		=	0.140f;
	}

	//■直線バランスタイプ
	void	Init_BaseExpBalance_2						(		)
	{
		// Stage index 1 share. ExpConv5to4 adds a quarter of the stage 5 share to it.
		m_arrayBalanceExp2			=	new float[CharacterCount];
		m_arrayBalanceExp2[ 0]		=	0.200f;
		m_arrayBalanceExp2[ 1]		=	0.290f;
		m_arrayBalanceExp2[ 2]		=	0.180f;
		m_arrayBalanceExp2[ 3]		=	0.170f;
		m_arrayBalanceExp2[ 4]		=	0.240f;
		m_arrayBalanceExp2[ 5]		=	0.230f;
		m_arrayBalanceExp2[ 6]		=	0.220f;
		m_arrayBalanceExp2[ 7]		=	0.230f;
		m_arrayBalanceExp2[ 8]		=	0.300f;
		m_arrayBalanceExp2[ 9]		=	0.180f;
		m_arrayBalanceExp2[10]		=	0.250f;
		m_arrayBalanceExp2[11]		=	0.180f;
		m_arrayBalanceExp2[12]		=	0.220f;
		m_arrayBalanceExp2[13]		=	0.400f;
		m_arrayBalanceExp2[14]		=	0.200f;
		m_arrayBalanceExp2[15]		=	0.170f;
		m_arrayBalanceExp2[16]		=	0.170f;
		m_arrayBalanceExp2[17]		=	0.250f;
		m_arrayBalanceExp2[18]		=	0.200f;
		m_arrayBalanceExp2[19]		=	0.170f;
		m_arrayBalanceExp2[20]		=	0.260f;
		m_arrayBalanceExp2[21]		=	0.160f;
		m_arrayBalanceExp2[22]		=	0.220f;
		m_arrayBalanceExp2[23]		=	0.300f;
		m_arrayBalanceExp2[24]		=	0.300f;
		m_arrayBalanceExp2[25]		=	0.150f;
		m_arrayBalanceExp2[26]		=	0.200f;
		m_arrayBalanceExp2[27]		=	0.140f;
		m_arrayBalanceExp2[28]		=	0.140f;
		m_arrayBalanceExp2[29]		=	0.140f;
		m_arrayBalanceExp2[30]		=	0.230f;
		m_arrayBalanceExp2[31]		=	0.230f;
		m_arrayBalanceExp2[32]		=	0.110f;
		m_arrayBalanceExp2[33]		=	0.200f;
		m_arrayBalanceExp2[34]		=	0.140f;
		m_arrayBalanceExp2[35]		=	0.140f;
		m_arrayBalanceExp2[36]		=	0.240f;
		m_arrayBalanceExp2[37]		=	0.080f;
		m_arrayBalanceExp2[38]		=	0.240f;
		m_arrayBalanceExp2[39]		=	0.140f;
		m_arrayBalanceExp2[40]		=	0.140f;
		m_arrayBalanceExp2[41]		=	0.160f;
		m_arrayBalanceExp2[42]		=	0.140f;
		m_arrayBalanceExp2[43]		=	0.200f;
		m_arrayBalanceExp2[44]		=	0.200f;
		m_arrayBalanceExp2[45]		=	0.080f;
		m_arrayBalanceExp2[46]		=	0.060f;
		m_arrayBalanceExp2[47]		=	0.120f;
		m_arrayBalanceExp2[48]		=	0.200f;
		m_arrayBalanceExp2[49]		=	0.200f;
		m_arrayBalanceExp2[50]		=	0.120f;
		m_arrayBalanceExp2[51]		=	0.360f;
	}

	//■前半型バランスタイプ
	void	Init_BaseExpBalance_3						(		)
	{
		// Stage index 2 share, which also gains a quarter of the stage 5 share.
		m_arrayBalanceExp3			=	new float[CharacterCount];
		m_arrayBalanceExp3[ 0]		=	0.200f;
		m_arrayBalanceExp3[ 1]		=	0.240f;
		m_arrayBalanceExp3[ 2]		=	0.180f;
		m_arrayBalanceExp3[ 3]		=	0.170f;
		m_arrayBalanceExp3[ 4]		=	0.190f;
		m_arrayBalanceExp3[ 5]		=	0.230f;
		m_arrayBalanceExp3[ 6]		=	0.170f;
		m_arrayBalanceExp3[ 7]		=	0.310f;
		m_arrayBalanceExp3[ 8]		=	0.150f;
		m_arrayBalanceExp3[ 9]		=	0.180f;
		m_arrayBalanceExp3[10]		=	0.170f;
		m_arrayBalanceExp3[11]		=	0.240f;
		m_arrayBalanceExp3[12]		=	0.130f;
		m_arrayBalanceExp3[13]		=	0.100f;
		m_arrayBalanceExp3[14]		=	0.200f;
		m_arrayBalanceExp3[15]		=	0.260f;
		m_arrayBalanceExp3[16]		=	0.170f;
		m_arrayBalanceExp3[17]		=	0.190f;
		m_arrayBalanceExp3[18]		=	0.100f;
		m_arrayBalanceExp3[19]		=	0.200f;
		m_arrayBalanceExp3[20]		=	0.170f;
		m_arrayBalanceExp3[21]		=	0.260f;
		m_arrayBalanceExp3[22]		=	0.170f;
		m_arrayBalanceExp3[23]		=	0.100f;
		m_arrayBalanceExp3[24]		=	0.100f;
		m_arrayBalanceExp3[25]		=	0.150f;
		m_arrayBalanceExp3[26]		=	0.200f;
		m_arrayBalanceExp3[27]		=	0.210f;
		m_arrayBalanceExp3[28]		=	0.180f;
		m_arrayBalanceExp3[29]		=	0.210f;
		m_arrayBalanceExp3[30]		=	0.150f;
		m_arrayBalanceExp3[31]		=	0.310f;
		m_arrayBalanceExp3[32]		=	0.220f;
		m_arrayBalanceExp3[33]		=	0.270f;
		m_arrayBalanceExp3[34]		=	0.290f;
		m_arrayBalanceExp3[35]		=	0.210f;
		m_arrayBalanceExp3[36]		=	0.180f;
		m_arrayBalanceExp3[37]		=	0.250f;
		m_arrayBalanceExp3[38]		=	0.190f;
		m_arrayBalanceExp3[39]		=	0.240f;
		m_arrayBalanceExp3[40]		=	0.210f;
		m_arrayBalanceExp3[41]		=	0.190f;
		m_arrayBalanceExp3[42]		=	0.210f;
		m_arrayBalanceExp3[43]		=	0.100f;
		m_arrayBalanceExp3[44]		=	0.200f;
		m_arrayBalanceExp3[45]		=	0.170f;
		m_arrayBalanceExp3[46]		=	0.310f;
		m_arrayBalanceExp3[47]		=	0.290f;
		m_arrayBalanceExp3[48]		=	0.200f;
		m_arrayBalanceExp3[49]		=	0.200f;
		m_arrayBalanceExp3[50]		=	0.290f;
		m_arrayBalanceExp3[51]		=	0.140f;
	}

	//■中盤型バランスタイプ
	void	Init_BaseExpBalance_4						(		)
	{
		// Stage index 3 share. ExpConv5to4 overwrites every entry with 1 minus the other three, so
		// these literals have no effect once Init_Data has finished.
		m_arrayBalanceExp4			=	new float[CharacterCount];
		m_arrayBalanceExp4[ 0]		=	0.200f;
		m_arrayBalanceExp4[ 1]		=	0.100f;
		m_arrayBalanceExp4[ 2]		=	0.230f;
		m_arrayBalanceExp4[ 3]		=	0.170f;
		m_arrayBalanceExp4[ 4]		=	0.150f;
		m_arrayBalanceExp4[ 5]		=	0.150f;
		m_arrayBalanceExp4[ 6]		=	0.280f;
		m_arrayBalanceExp4[ 7]		=	0.150f;
		m_arrayBalanceExp4[ 8]		=	0.250f;
		m_arrayBalanceExp4[ 9]		=	0.230f;
		m_arrayBalanceExp4[10]		=	0.250f;
		m_arrayBalanceExp4[11]		=	0.210f;
		m_arrayBalanceExp4[12]		=	0.170f;
		m_arrayBalanceExp4[13]		=	0.150f;
		m_arrayBalanceExp4[14]		=	0.290f;
		m_arrayBalanceExp4[15]		=	0.220f;
		m_arrayBalanceExp4[16]		=	0.140f;
		m_arrayBalanceExp4[17]		=	0.200f;
		m_arrayBalanceExp4[18]		=	0.200f;
		m_arrayBalanceExp4[19]		=	0.240f;
		m_arrayBalanceExp4[20]		=	0.260f;
		m_arrayBalanceExp4[21]		=	0.210f;
		m_arrayBalanceExp4[22]		=	0.130f;
		m_arrayBalanceExp4[23]		=	0.200f;
		m_arrayBalanceExp4[24]		=	0.150f;
		m_arrayBalanceExp4[25]		=	0.200f;
		m_arrayBalanceExp4[26]		=	0.200f;
		m_arrayBalanceExp4[27]		=	0.210f;
		m_arrayBalanceExp4[28]		=	0.230f;
		m_arrayBalanceExp4[29]		=	0.290f;
		m_arrayBalanceExp4[30]		=	0.310f;
		m_arrayBalanceExp4[31]		=	0.150f;
		m_arrayBalanceExp4[32]		=	0.110f;
		m_arrayBalanceExp4[33]		=	0.200f;
		m_arrayBalanceExp4[34]		=	0.190f;
		m_arrayBalanceExp4[35]		=	0.140f;
		m_arrayBalanceExp4[36]		=	0.120f;
		m_arrayBalanceExp4[37]		=	0.170f;
		m_arrayBalanceExp4[38]		=	0.290f;
		m_arrayBalanceExp4[39]		=	0.240f;
		m_arrayBalanceExp4[40]		=	0.210f;
		m_arrayBalanceExp4[41]		=	0.230f;
		m_arrayBalanceExp4[42]		=	0.290f;
		m_arrayBalanceExp4[43]		=	0.250f;
		m_arrayBalanceExp4[44]		=	0.100f;
		m_arrayBalanceExp4[45]		=	0.250f;
		m_arrayBalanceExp4[46]		=	0.250f;
		m_arrayBalanceExp4[47]		=	0.240f;
		m_arrayBalanceExp4[48]		=	0.200f;
		m_arrayBalanceExp4[49]		=	0.200f;
		m_arrayBalanceExp4[50]		=	0.180f;
		m_arrayBalanceExp4[51]		=	0.210f;
	}

	//■終盤型バランスタイプ
	void	Init_BaseExpBalance_5						(		)
	{
		// Stage index 4 share. ExpConv5to4 gives a quarter of it to each of stages 1 to 3 and then
		// sets it to 0, so SetExp and GetStageExp produce 0 for this stage.
		m_arrayBalanceExp5			=	new float[CharacterCount];
		m_arrayBalanceExp5[ 0]		=	0.200f;
		m_arrayBalanceExp5[ 1]		=	0.240f;
		m_arrayBalanceExp5[ 2]		=	0.220f;
		m_arrayBalanceExp5[ 3]		=	0.220f;
		m_arrayBalanceExp5[ 4]		=	0.190f;
		m_arrayBalanceExp5[ 5]		=	0.230f;
		m_arrayBalanceExp5[ 6]		=	0.170f;
		m_arrayBalanceExp5[ 7]		=	0.150f;
		m_arrayBalanceExp5[ 8]		=	0.150f;
		m_arrayBalanceExp5[ 9]		=	0.180f;
		m_arrayBalanceExp5[10]		=	0.170f;
		m_arrayBalanceExp5[11]		=	0.180f;
		m_arrayBalanceExp5[12]		=	0.220f;
		m_arrayBalanceExp5[13]		=	0.200f;
		m_arrayBalanceExp5[14]		=	0.200f;
		m_arrayBalanceExp5[15]		=	0.170f;
		m_arrayBalanceExp5[16]		=	0.280f;
		m_arrayBalanceExp5[17]		=	0.190f;
		m_arrayBalanceExp5[18]		=	0.100f;
		m_arrayBalanceExp5[19]		=	0.200f;
		m_arrayBalanceExp5[20]		=	0.170f;
		m_arrayBalanceExp5[21]		=	0.210f;
		m_arrayBalanceExp5[22]		=	0.180f;
		m_arrayBalanceExp5[23]		=	0.200f;
		m_arrayBalanceExp5[24]		=	0.200f;
		m_arrayBalanceExp5[25]		=	0.250f;
		m_arrayBalanceExp5[26]		=	0.200f;
		m_arrayBalanceExp5[27]		=	0.220f;
		m_arrayBalanceExp5[28]		=	0.270f;
		m_arrayBalanceExp5[29]		=	0.210f;
		m_arrayBalanceExp5[30]		=	0.150f;
		m_arrayBalanceExp5[31]		=	0.150f;
		m_arrayBalanceExp5[32]		=	0.220f;
		m_arrayBalanceExp5[33]		=	0.200f;
		m_arrayBalanceExp5[34]		=	0.190f;
		m_arrayBalanceExp5[35]		=	0.290f;
		m_arrayBalanceExp5[36]		=	0.180f;
		m_arrayBalanceExp5[37]		=	0.250f;
		m_arrayBalanceExp5[38]		=	0.140f;
		m_arrayBalanceExp5[39]		=	0.190f;
		m_arrayBalanceExp5[40]		=	0.240f;
		m_arrayBalanceExp5[41]		=	0.280f;
		m_arrayBalanceExp5[42]		=	0.210f;
		m_arrayBalanceExp5[43]		=	0.300f;
		m_arrayBalanceExp5[44]		=	0.250f;
		m_arrayBalanceExp5[45]		=	0.250f;
		m_arrayBalanceExp5[46]		=	0.190f;
		m_arrayBalanceExp5[47]		=	0.180f;
		m_arrayBalanceExp5[48]		=	0.250f;
		m_arrayBalanceExp5[49]		=	0.200f;
		m_arrayBalanceExp5[50]		=	0.240f;
		m_arrayBalanceExp5[51]		=	0.140f;
	}


	//キャラチューニング割合
	void	Init_Tuning()
	{
		// Base values for GetFloatParam. The stored m_fTuning is 1 minus the jittered value, so a
		// higher entry here gives a lower tuning. Example: 0.5 with fParam 0.2 stores 0.45 to
		// 0.54.
		m_arrayTuning	=	new	float[CharacterManage.CharacterCount];
		m_arrayTuning[ 0]	=	0.50f;
		m_arrayTuning[ 1]	=	0.50f;
		m_arrayTuning[ 2]	=	0.45f;
		m_arrayTuning[ 3]	=	0.80f;
		m_arrayTuning[ 4]	=	0.70f;

		m_arrayTuning[ 5]	=	0.80f;
		m_arrayTuning[ 6]	=	0.40f;
		m_arrayTuning[ 7]	=	0.50f;
		m_arrayTuning[ 8]	=	0.60f;
		m_arrayTuning[ 9]	=	0.70f;

		m_arrayTuning[10]	=	0.40f;
		m_arrayTuning[11]	=	0.30f;
		m_arrayTuning[12]	=	0.40f;
		m_arrayTuning[13]	=	0.80f;
		m_arrayTuning[14]	=	0.50f;

		m_arrayTuning[15]	=	0.60f;
		m_arrayTuning[16]	=	0.60f;
		m_arrayTuning[17]	=	0.30f;
		m_arrayTuning[18]	=	0.70f;
		m_arrayTuning[19]	=	0.60f;

		m_arrayTuning[20]	=	0.10f;
		m_arrayTuning[21]	=	0.20f;
		m_arrayTuning[22]	=	0.65f;
		m_arrayTuning[23]	=	0.60f;
		m_arrayTuning[24]	=	0.70f;

		m_arrayTuning[25]	=	0.90f;
		m_arrayTuning[26]	=	0.50f;
		m_arrayTuning[27]	=	0.70f;
		m_arrayTuning[28]	=	0.10f;
		m_arrayTuning[29]	=	0.50f;

		m_arrayTuning[30]	=	0.60f;
		m_arrayTuning[31]	=	0.40f;
		m_arrayTuning[32]	=	0.30f;
		m_arrayTuning[33]	=	0.60f;
		m_arrayTuning[34]	=	0.40f;

		m_arrayTuning[35]	=	0.30f;
		m_arrayTuning[36]	=	0.60f;
		m_arrayTuning[37]	=	0.50f;
		m_arrayTuning[38]	=	0.60f;
		m_arrayTuning[39]	=	0.80f;

		m_arrayTuning[40]	=	0.20f;
		m_arrayTuning[41]	=	0.70f;
		m_arrayTuning[42]	=	0.50f;
		m_arrayTuning[43]	=	0.80f;
		m_arrayTuning[44]	=	0.50f;

		m_arrayTuning[45]	=	0.60f;
		m_arrayTuning[46]	=	0.40f;
		m_arrayTuning[47]	=	0.40f;
		m_arrayTuning[48]	=	0.20f;
		m_arrayTuning[49]	=	0.70f;

		m_arrayTuning[50]	=	0.90f;
		m_arrayTuning[51]	=	0.30f;

	}

	//キャラパワー（操舵力割合）
	void	Init_Force()
	{
		// Base values jittered by GetFloatParam into m_fType_Force. Example: with fParam 0.2, face
		// 20's 0.9 becomes 0.828 to 0.99.
		m_arrayForce	=	new	float[CharacterManage.CharacterCount];
		m_arrayForce[ 0]	=	0.50f;
		m_arrayForce[ 1]	=	0.60f;
		m_arrayForce[ 2]	=	0.30f;
		m_arrayForce[ 3]	=	0.70f;
		m_arrayForce[ 4]	=	0.40f;

		m_arrayForce[ 5]	=	0.60f;
		m_arrayForce[ 6]	=	0.70f;
		m_arrayForce[ 7]	=	0.50f;
		m_arrayForce[ 8]	=	0.50f;
		m_arrayForce[ 9]	=	0.60f;

		m_arrayForce[10]	=	0.40f;
		m_arrayForce[11]	=	0.10f;
		m_arrayForce[12]	=	0.50f;
		m_arrayForce[13]	=	0.70f;
		m_arrayForce[14]	=	0.40f;

		m_arrayForce[15]	=	0.60f;
		m_arrayForce[16]	=	0.70f;
		m_arrayForce[17]	=	0.40f;
		m_arrayForce[18]	=	0.40f;
		m_arrayForce[19]	=	0.30f;

		m_arrayForce[20]	=	0.90f;
		m_arrayForce[21]	=	0.60f;
		m_arrayForce[22]	=	0.40f;
		m_arrayForce[23]	=	0.80f;
		m_arrayForce[24]	=	0.70f;

		m_arrayForce[25]	=	0.50f;
		m_arrayForce[26]	=	0.20f;
		m_arrayForce[27]	=	0.70f;
		m_arrayForce[28]	=	0.10f;
		m_arrayForce[29]	=	0.50f;

		m_arrayForce[30]	=	0.30f;
		m_arrayForce[31]	=	0.50f;
		m_arrayForce[32]	=	0.50f;
		m_arrayForce[33]	=	0.40f;
		m_arrayForce[34]	=	0.60f;

		m_arrayForce[35]	=	0.50f;
		m_arrayForce[36]	=	0.50f;
		m_arrayForce[37]	=	0.80f;
		m_arrayForce[38]	=	0.50f;
		m_arrayForce[39]	=	0.20f;

		m_arrayForce[40]	=	0.30f;
		m_arrayForce[41]	=	0.60f;
		m_arrayForce[42]	=	0.30f;
		m_arrayForce[43]	=	0.70f;
		m_arrayForce[44]	=	0.40f;

		m_arrayForce[45]	=	0.60f;
		m_arrayForce[46]	=	0.50f;
		m_arrayForce[47]	=	0.60f;
		m_arrayForce[48]	=	0.20f;
		m_arrayForce[49]	=	0.90f;

		m_arrayForce[50]	=	0.80f;
		m_arrayForce[51]	=	0.40f;

	}

	//キャラ技術バランス
	void	Init_AbilityBalance()
	{
		// Share of the free ability pool given to control, after GetFloatParam jitter. Example:
		// 0.65 with fParam 0.2 becomes 0.598 to 0.715.
		m_arrayAbilityBalance	=	new	float[CharacterCount];
		m_arrayAbilityBalance[ 0]	=	0.05f;
		m_arrayAbilityBalance[ 1]	=	0.65f;
		m_arrayAbilityBalance[ 2]	=	0.20f;
		m_arrayAbilityBalance[ 3]	=	0.45f;
		m_arrayAbilityBalance[ 4]	=	0.45f;

		m_arrayAbilityBalance[ 5]	=	0.65f;
		m_arrayAbilityBalance[ 6]	=	0.50f;
		m_arrayAbilityBalance[ 7]	=	0.45f;
		m_arrayAbilityBalance[ 8]	=	0.75f;
		m_arrayAbilityBalance[ 9]	=	0.45f;

		m_arrayAbilityBalance[10]	=	0.35f;
		m_arrayAbilityBalance[11]	=	0.70f;
		m_arrayAbilityBalance[12]	=	0.50f;
		m_arrayAbilityBalance[13]	=	0.75f;
		m_arrayAbilityBalance[14]	=	0.45f;

		m_arrayAbilityBalance[15]	=	0.75f;
		m_arrayAbilityBalance[16]	=	0.40f;
		m_arrayAbilityBalance[17]	=	0.80f;
		m_arrayAbilityBalance[18]	=	0.50f;
		m_arrayAbilityBalance[19]	=	0.25f;

		m_arrayAbilityBalance[20]	=	0.60f;
		m_arrayAbilityBalance[21]	=	0.60f;
		m_arrayAbilityBalance[22]	=	0.45f;
		m_arrayAbilityBalance[23]	=	0.53f;
		m_arrayAbilityBalance[24]	=	0.65f;

		m_arrayAbilityBalance[25]	=	0.50f;
		m_arrayAbilityBalance[26]	=	0.30f;
		m_arrayAbilityBalance[27]	=	0.35f;
		m_arrayAbilityBalance[28]	=	0.15f;
		m_arrayAbilityBalance[29]	=	0.55f;

		m_arrayAbilityBalance[30]	=	0.60f;
		m_arrayAbilityBalance[31]	=	0.65f;
		m_arrayAbilityBalance[32]	=	0.40f;
		m_arrayAbilityBalance[33]	=	0.40f;
		m_arrayAbilityBalance[34]	=	0.70f;

		m_arrayAbilityBalance[35]	=	0.55f;
		m_arrayAbilityBalance[36]	=	0.40f;
		m_arrayAbilityBalance[37]	=	0.50f;
		m_arrayAbilityBalance[38]	=	0.40f;
		m_arrayAbilityBalance[39]	=	0.25f;

		m_arrayAbilityBalance[40]	=	0.45f;
		m_arrayAbilityBalance[41]	=	0.35f;
		m_arrayAbilityBalance[42]	=	0.30f;
		m_arrayAbilityBalance[43]	=	0.60f;
		m_arrayAbilityBalance[44]	=	0.35f;

		m_arrayAbilityBalance[45]	=	0.55f;
		m_arrayAbilityBalance[46]	=	0.55f;
		m_arrayAbilityBalance[47]	=	0.40f;
		m_arrayAbilityBalance[48]	=	0.35f;
		m_arrayAbilityBalance[49]	=	0.50f;

		m_arrayAbilityBalance[50]	=	0.80f;
		m_arrayAbilityBalance[51]	=	0.85f;
	}

	//色とかパターンを、おおよそ、そんな感じに見えるように、その系列からランダムにチョイスするのに使う
	void	Init_BasePatternType	()
	{
		// Pattern type 0 to 6 per face. GetTextureID multiplies it by 4, so these entries cover
		// texture IDs 0 to 27.
		m_arrayBasePatternType	=	new	int[CharacterManage.CharacterCount];
		m_arrayBasePatternType[ 0]	=	6;
		m_arrayBasePatternType[ 1]	=	5;
		m_arrayBasePatternType[ 2]	=	3;
		m_arrayBasePatternType[ 3]	=	3;
		m_arrayBasePatternType[ 4]	=	4;

		m_arrayBasePatternType[ 5]	=	2;
		m_arrayBasePatternType[ 6]	=	5;
		m_arrayBasePatternType[ 7]	=	3;
		m_arrayBasePatternType[ 8]	=	1;
		m_arrayBasePatternType[ 9]	=	3;

		m_arrayBasePatternType[10]	=	4;
		m_arrayBasePatternType[11]	=	2;
		m_arrayBasePatternType[12]	=	5;
		m_arrayBasePatternType[13]	=	1;
		m_arrayBasePatternType[14]	=	6;

		m_arrayBasePatternType[15]	=	0;
		m_arrayBasePatternType[16]	=	4;
		m_arrayBasePatternType[17]	=	4;
		m_arrayBasePatternType[18]	=	5;
		m_arrayBasePatternType[19]	=	1;

		m_arrayBasePatternType[20]	=	0;
		m_arrayBasePatternType[21]	=	2;
		m_arrayBasePatternType[22]	=	0;
		m_arrayBasePatternType[23]	=	3;
		m_arrayBasePatternType[24]	=	5;

		m_arrayBasePatternType[25]	=	0;
		m_arrayBasePatternType[26]	=	2;
		m_arrayBasePatternType[27]	=	4;
		m_arrayBasePatternType[28]	=	0;
		m_arrayBasePatternType[29]	=	5;

		m_arrayBasePatternType[30]	=	1;
		m_arrayBasePatternType[31]	=	2;
		m_arrayBasePatternType[32]	=	0;
		m_arrayBasePatternType[33]	=	3;
		m_arrayBasePatternType[34]	=	0;

		m_arrayBasePatternType[35]	=	5;
		m_arrayBasePatternType[36]	=	4;
		m_arrayBasePatternType[37]	=	5;
		m_arrayBasePatternType[38]	=	5;
		m_arrayBasePatternType[39]	=	3;

		m_arrayBasePatternType[40]	=	2;
		m_arrayBasePatternType[41]	=	5;
		m_arrayBasePatternType[42]	=	0;
		m_arrayBasePatternType[43]	=	3;
		m_arrayBasePatternType[44]	=	1;

		m_arrayBasePatternType[45]	=	5;
		m_arrayBasePatternType[46]	=	4;
		m_arrayBasePatternType[47]	=	4;
		m_arrayBasePatternType[48]	=	5;
		m_arrayBasePatternType[49]	=	0;

		m_arrayBasePatternType[50]	=	1;
		m_arrayBasePatternType[51]	=	5;
	}

	//色とかパターンを、おおよそ、そんな感じに見えるように、その系列からランダムにチョイスするのに使う
	void	Init_BaseColor	()
	{
		// Hue family code per face for GetBaseColor. Codes 1 to 12 pick the ColorSelect_* helpers
		// in switch order, and 0 gives grey 75.
		m_arrayBaseColor	=	new	int[CharacterManage.CharacterCount];
		m_arrayBaseColor[ 0]	=	0;
		m_arrayBaseColor[ 1]	=	2;
		m_arrayBaseColor[ 2]	=	8;
		m_arrayBaseColor[ 3]	=	0;
		m_arrayBaseColor[ 4]	=	6;

		m_arrayBaseColor[ 5]	=	7;
		m_arrayBaseColor[ 6]	=	3;
		m_arrayBaseColor[ 7]	=	3;
		m_arrayBaseColor[ 8]	=	2;
		m_arrayBaseColor[ 9]	=	9;

		m_arrayBaseColor[10]	=	3;
		m_arrayBaseColor[11]	=	3;
		m_arrayBaseColor[12]	=	10;
		m_arrayBaseColor[13]	=	7;
		m_arrayBaseColor[14]	=	3;

		m_arrayBaseColor[15]	=	10;
		m_arrayBaseColor[16]	=	9;
		m_arrayBaseColor[17]	=	6;
		m_arrayBaseColor[18]	=	4;
		m_arrayBaseColor[19]	=	6;

		m_arrayBaseColor[20]	=	8;
		m_arrayBaseColor[21]	=	7;
		m_arrayBaseColor[22]	=	3;
		m_arrayBaseColor[23]	=	6;
		m_arrayBaseColor[24]	=	12;

		m_arrayBaseColor[25]	=	11;
		m_arrayBaseColor[26]	=	2;
		m_arrayBaseColor[27]	=	11;
		m_arrayBaseColor[28]	=	0;
		m_arrayBaseColor[29]	=	4;

		m_arrayBaseColor[30]	=	8;
		m_arrayBaseColor[31]	=	5;
		m_arrayBaseColor[32]	=	2;
		m_arrayBaseColor[33]	=	6;
		m_arrayBaseColor[34]	=	3;

		m_arrayBaseColor[35]	=	5;
		m_arrayBaseColor[36]	=	6;
		m_arrayBaseColor[37]	=	5;
		m_arrayBaseColor[38]	=	1;
		m_arrayBaseColor[39]	=	1;

		m_arrayBaseColor[40]	=	4;
		m_arrayBaseColor[41]	=	10;
		m_arrayBaseColor[42]	=	1;
		m_arrayBaseColor[43]	=	9;
		m_arrayBaseColor[44]	=	8;

		m_arrayBaseColor[45]	=	10;
		m_arrayBaseColor[46]	=	6;
		m_arrayBaseColor[47]	=	9;
		m_arrayBaseColor[48]	=	6;
		m_arrayBaseColor[49]	=	0;

		m_arrayBaseColor[50]	=	12;
		m_arrayBaseColor[51]	=	12;
	}

	/// <summary>
	/// Scheme code per face for SetColor, from 0 to 18. Faces with codes 0 to 2 use greys only, so
	/// their m_arrayBaseColor entry is never read.
	/// </summary>
	void	Init_ColorSelectType(){
		m_arrayColorSelectType	=	new	int[CharacterManage.CharacterCount];
		m_arrayColorSelectType[ 0]	=	0;
		m_arrayColorSelectType[ 1]	=	10;
		m_arrayColorSelectType[ 2]	=	6;
		m_arrayColorSelectType[ 3]	=	1;
		m_arrayColorSelectType[ 4]	=	6;

		m_arrayColorSelectType[ 5]	=	10;
		m_arrayColorSelectType[ 6]	=	14;
		m_arrayColorSelectType[ 7]	=	14;
		m_arrayColorSelectType[ 8]	=	8;
		m_arrayColorSelectType[ 9]	=	11;

		m_arrayColorSelectType[10]	=	16;
		m_arrayColorSelectType[11]	=	6;
		m_arrayColorSelectType[12]	=	18;
		m_arrayColorSelectType[13]	=	12;
		m_arrayColorSelectType[14]	=	4;

		m_arrayColorSelectType[15]	=	16;
		m_arrayColorSelectType[16]	=	3;
		m_arrayColorSelectType[17]	=	7;
		m_arrayColorSelectType[18]	=	5;
		m_arrayColorSelectType[19]	=	8;

		m_arrayColorSelectType[20]	=	14;
		m_arrayColorSelectType[21]	=	11;
		m_arrayColorSelectType[22]	=	16;
		m_arrayColorSelectType[23]	=	3;
		m_arrayColorSelectType[24]	=	11;

		m_arrayColorSelectType[25]	=	10;
		m_arrayColorSelectType[26]	=	6;
		m_arrayColorSelectType[27]	=	18;
		m_arrayColorSelectType[28]	=	0;
		m_arrayColorSelectType[29]	=	2;

		m_arrayColorSelectType[30]	=	3;
		m_arrayColorSelectType[31]	=	17;
		m_arrayColorSelectType[32]	=	3;
		m_arrayColorSelectType[33]	=	14;
		m_arrayColorSelectType[34]	=	8;

		m_arrayColorSelectType[35]	=	9;
		m_arrayColorSelectType[36]	=	10;
		m_arrayColorSelectType[37]	=	17;
		m_arrayColorSelectType[38]	=	17;
		m_arrayColorSelectType[39]	=	7;

		m_arrayColorSelectType[40]	=	4;
		m_arrayColorSelectType[41]	=	11;
		m_arrayColorSelectType[42]	=	3;
		m_arrayColorSelectType[43]	=	14;
		m_arrayColorSelectType[44]	=	15;

		m_arrayColorSelectType[45]	=	4;
		m_arrayColorSelectType[46]	=	11;
		m_arrayColorSelectType[47]	=	7;
		m_arrayColorSelectType[48]	=	15;
		m_arrayColorSelectType[49]	=	2;

		m_arrayColorSelectType[50]	=	11;
		m_arrayColorSelectType[51]	=	4;
	}
}
