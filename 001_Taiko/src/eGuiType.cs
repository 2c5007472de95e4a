/// <summary>
/// The type of a GUI. No type is named in this fragment.
/// </summary>
public enum eGuiType
{
}
