/*
 * Tracks hit points. Damage subtracts and then clamps between 0 and _max, so health never goes
 * negative.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    private float _current = 3;

    [SerializeField]
    private float _max = 3;

    public float CurrentHealth => _current;

    public void Damage(int damage)
    {
        _current -= damage;
        _current = Mathf.Clamp(_current, 0, _max);
    }

}
