using UnityEngine;

public class Enemy : MonoBehaviour, IHitable
{
    public int MaxHP = 5;
    public int Damage = 5;

    public GameObject dyingPrefab;

    private int _currentHP;
    private float _timeAlive = 0;

    // Start is called before the first frame update
    void Start()
    {
        _currentHP = MaxHP;
    }

    public void Hit(int damage)
    {
        _currentHP -= damage;
        // Only the hit that takes the HP to zero kills; later hits before the destroy do not.
        if (_currentHP <= 0 && _currentHP + damage > 0)
        {
            IsDestroyed();
        }

    }

    // Update is called once per frame
    void Update()
    {
        _timeAlive += Time.deltaTime;

    }
    
    void IsDestroyed()
    {
        // Faster kills score more. Example: MaxHP 5 killed after 2 s gives 50 / 2 = 25 points; the
        // cast truncates the fraction.
        float score = (MaxHP*10 / _timeAlive);
        ScoreManager.Instance.EnemyKilled((int)score);
        GameObject blast = Instantiate(dyingPrefab);
        blast.transform.position = transform.position;
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // On touching a Player-tagged object, deals damage equal to MaxHP, then dies and still
        // awards score.
        if(collision.gameObject.tag.Equals("Player"))
        {
            IHitable hit = collision.gameObject.GetComponent<IHitable>();
            hit?.Hit(MaxHP);
            IsDestroyed();
        }
    }
}
