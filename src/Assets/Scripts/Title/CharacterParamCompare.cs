/*
 * Orders CharacterParamSmall objects by m_fParam for non-generic sorts such as ArrayList.Sort.
 * Calling Asc or Desc sets the direction before sorting, and ascending is the default because
 * m_sortMode starts at its first value.
 */
using System.Collections;

public class	CharacterParamCompare : IComparer
{
	public	enum SortMode : int
	{
		Sort_Asc,
		Sort_Desc,

	}

	public	SortMode	m_sortMode;

	public	CharacterParamCompare()
	{
	}

	public	void	Asc()
	{
		m_sortMode = SortMode.Sort_Asc;
	}
	public	void	Desc()
	{
		m_sortMode = SortMode.Sort_Desc;
	}

	public	int	Compare(object x, object y)
	{
		if(m_sortMode == SortMode.Sort_Asc)
		{
			return Compare_Asc(x, y);
		}
		else
		{
			return Compare_Desc(x, y);
		}
	}

	public	int	Compare_Asc(object paramA, object paramB)
	{
		// Only the sign of the difference is returned, and casting any other type throws
		// InvalidCastException.
		float	fValue = ((CharacterParamSmall)paramA).m_fParam - ((CharacterParamSmall)paramB).m_fParam;
		if(fValue < 0)
		{
			return -1;
		}
		else if(fValue > 0)
		{
			return 1;
		}
		return 0;
	}

	public	int	Compare_Desc(object paramA, object paramB)
	{
		float	fValue = ((CharacterParamSmall)paramA).m_fParam - ((CharacterParamSmall)paramB).m_fParam;
		if(fValue < 0)
		{
			return 1;
		}
		else if(fValue > 0)
		{
			return -1;
		}
		return 0;
	}
}
