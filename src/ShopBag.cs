/*
 * Holds a reference to a shop area object; Start and Update are empty.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopBag : MonoBehaviour
{
    public GameObject Area;

    void Start()
    {
    }

    void Update()
    {
    }
}
