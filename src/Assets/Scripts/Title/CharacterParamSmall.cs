/// <summary>
/// Pairs an ID with a float value that CharacterParamCompare sorts by.
/// </summary>
public class CharacterParamSmall
{
	public	int	m_iID;
	public	float	m_fParam;

	public	CharacterParamSmall()
	{
	}
}
