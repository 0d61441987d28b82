/// <summary>
/// Sizes of the GUI design space (2048 x 1536) that menu layouts are written in.
/// </summary>
public static class TextResources
{
	public const int SCREEN_H = 1536;
}
