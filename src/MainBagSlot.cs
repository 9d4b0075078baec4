using UnityEngine;
using UnityEngine.UI;

public class MainBagSlot : BaseSlot
{
    // Start is called before the first frame update
    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame; this is the only place the class refreshes its cooldown.
        SetCoolDown();
    }
}
