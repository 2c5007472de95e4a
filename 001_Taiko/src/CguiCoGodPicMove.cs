/// <summary>
/// A god's picture that its animation moves about.
/// </summary>
public class CguiCoGodPicMove : CguiCoGodPic
{
}
