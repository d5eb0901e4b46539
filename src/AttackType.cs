/// <summary>
/// Kinds of damage an item deals; EquipableItemInfo keeps one value per kind.
/// </summary>
public enum AttackType
{
    ENEMY,
    FISHING
}
