namespace Common.Enums
{
    /// <summary>
    /// Where an image is placed. No member is 0, so a value left unset is neither.
    /// </summary>
    public enum PanelTypes
    {
        Card = 1,
        Form = 2
    }

    /// <summary>
    /// How an image column holds its picture: the picture itself, or the path of its file. The
    /// dialog stores a type by its position in this list, so values follow declaration order.
    /// </summary>
    public enum ImageColumnType
    {
        Binary = 0,
        Path = 1
    }
}
