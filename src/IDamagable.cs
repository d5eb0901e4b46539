/// <summary>
/// Anything that can be hit: the player, world objects and enemies.
/// </summary>
public interface IDamagable
{
    void TakeDamage(float damage);
    void TakeDamage(float damage, IDamagable sender);
    float GetCurrentHP();
    float GetMaxHP();
}
