/// <summary>
/// One kind of pond creature, created and cropped by Pond.
/// </summary>
public interface IPondManager
{
    int Level { get; }

    EnumPondType GetPondType();
    void Init();
    void Unlock();
    void Crop();
    void Crop(int times);
}
