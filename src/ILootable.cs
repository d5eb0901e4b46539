/// <summary>
/// Something that can hold loot to inspect.
/// </summary>
public interface ILootable
{
    bool IsContainer { get; }
    LootV2 LootInfo { get; }
}
