namespace Telvatra.Engine.Editable.DataRelated
{
    /// <summary>
    /// Which kind of Data a data component is, as chosen in the inspector.
    /// </summary>
    public enum DataType
    {
        LevelData,
        GameData,
        CameraData
    }
}
