/*
 * Each frame copies the Health value onto three icon images and calls the player's Death when
 * health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    [SerializeField] Health _health;
    [SerializeField] Image _health1;
    [SerializeField] Image _health2;
    [SerializeField] Image _health3;

    public PlayerController player;
    void Update()
    {
        // The comparisons below match only exact whole values, and any other health value leaves
        // the icons as they were.
        if (_health == null) { return; }

        if (_health.CurrentHealth == 3)
        {
            _health1.enabled = true;
            _health2.enabled = true;
            _health3.enabled = true;
        }

        if (_health.CurrentHealth == 2)
        {

            _health1.enabled = true;
            _health2.enabled = true;
            _health3.enabled = false;
        }

        if (_health.CurrentHealth == 1)
        {
            _health1.enabled = true;
            _health2.enabled = false;
            _health3.enabled = false;
        }

        if (_health.CurrentHealth == 0)
        {
            _health1.enabled = false;
            _health2.enabled = false;
            _health3.enabled = false;
            // Update keeps running while the time scale is 0, so this call repeats every frame for
            // as long as health stays at 0.
            player.Death();
        }
     

    }
}
