/// <summary>
/// The type of a GUI.
/// </summary>
public enum eGuiType
{
}
