/// <summary>
/// Image file formats to choose between, with Tga at 0 and Jpg at 1.
/// </summary>
public enum IMGFormat
{
    Tga,
    Jpg
}
