/*
 * Writes the local player's gold, gem and locked gem totals into their labels, formatted by
 * DocSoGold. Nothing refreshes them until UpdateCurrency is called.
 */
using TMPro;
using UnityEngine;

public class PlayerCurrency : MonoBehaviour
{
    public TextMeshProUGUI Text_Gold;
    public TextMeshProUGUI Text_Gem;
    public TextMeshProUGUI Text_GemLock;

    // Use this for initialization
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void UpdateCurrency()
    {
        Text_Gold.text = Character.Instance.Info.Gold.DocSoGold();
        Text_Gem.text = Character.Instance.Info.Gem.DocSoGold();
        Text_GemLock.text = Character.Instance.Info.GemLock.DocSoGold();
    }
}
