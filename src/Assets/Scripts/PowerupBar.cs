using UnityEngine;
using UnityEngine.UI;

public class PowerupBar : MonoBehaviour
{
    [SerializeField] Image _fillBar;
    public PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // scorePercent is read as a fraction; Image clamps fillAmount to 0–1.
        _fillBar.fillAmount = player.scorePercent;
    }
}
