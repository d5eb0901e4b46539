using UnityEngine;

public class TNT_Effect : MonoBehaviour
{
    /// <summary>
    /// Объект, создаваемый на месте ТНТ при его уничтожении
    /// </summary>
    public GameObject exlosive;
    /// <summary>
    /// Объект взрыва. (ентити с детонацией)
    /// </summary>
    public GameObject explosion;
    /// <summary>
    /// Радиус поражения взрыва
    /// </summary>
    public float radius = 5f;
    /// <summary>
    /// Урон взрыва вблизи центра
    /// </summary>
    public float nearest_damage = 100f;
    /// <summary>
    /// Урон взрыва вдали
    /// </summary>
    public float farest_damage = 10f;
    /// <summary>
    /// Через сколько воспламенится взрыв
    /// </summary>
    public float time_to_explode;
    /// <summary>
    /// Without an InteractableObject this object is the spawned charge, so it starts counting down
    /// at once.
    /// </summary>
    private bool exploding;
    /// <summary>
    /// Интерактивный объект ТНТ, его уничтожение запускает детонацию.
    /// </summary>
    private InteractableObject tnt_io;
    /// <summary>
    /// Таймер детонации
    /// </summary>
    private float timer;

    void Start()
    {
        tnt_io = GetComponent<InteractableObject>();

        if (tnt_io != null)
        {
            tnt_io.OnDeath += (obj) =>
            {
                // When the crate dies, a separate charge is spawned and the crate is removed; that
                // charge does the timed blast.
                var charge = Instantiate(exlosive);
                charge.transform.position = transform.position;
                Destroy(gameObject);

            };
        }
        else
        {
            exploding = true;
        }

       
    }

    private void Update()
    {
        if (!exploding)
            return;

        timer += Time.deltaTime;

        if (timer < time_to_explode)
            return;

        BOOM();
    }

    void BOOM()
    {
        var exp = Instantiate(explosion);
        // The effect removes itself after 2 seconds.
        Destroy(exp, 2);
        exp.transform.position = transform.position;
        exploding = false;

        var colliders = Physics.OverlapSphere(transform.position, radius);

        for (int i = 0; i < colliders.Length; i ++)
        {
            var damagable = colliders[i].GetComponent<IDamagable>();
            if (damagable != null)
            {
                float distance = Vector3.Distance(transform.position, colliders[i].transform.position);
                // Distance is measured to the collider's transform rather than its surface, so an
                // object can lie inside the sphere and still be more than radius away: it takes the
                // far damage.
                float factor = Mathf.Clamp01(1 - (distance / radius));

                // Damage is interpolated from near to far: with 100 and 10, at half the radius it
                // is 55, at the centre 100 and at the edge 10.
                float damage = ((nearest_damage - farest_damage) * factor) + farest_damage;
                
                
                damagable.TakeDamage(damage);
            }
        }

        Sounder.Instance.Play("Explosion");
        Destroy(gameObject);
     }
}
