/*
 * Opens the buy box on a press; a press while it is open does nothing.
 */
using UnityEngine;

public class OpenBuyBoxButton : MonoBehaviour
{

    public void OnPress()
    {
        BuyBox.Show();
    }
}
