/*
 * When a Player-tagged collider enters, a coin named Coin_100 adds 10 and one named Coin_500 adds
 * 100 to LevelComplete.new_total_Coins, then destroys itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    public bool isCollected;

    private void Collected()
    {
        this.isCollected = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        // isCollected blocks a second award if another trigger event arrives before the destroy
        // completes at the end of the frame.
        if (col.gameObject.tag == "Player" && base.gameObject.name == "Coin_100" && !this.isCollected)
        {
            LevelComplete.new_total_Coins = LevelComplete.new_total_Coins + 10;
            UnityEngine.Object.Destroy(base.gameObject, 0f);
            this.isCollected = true;
            base.Invoke("Collected", 1f);
        }
        if (col.gameObject.tag == "Player" && base.gameObject.name == "Coin_500" && !this.isCollected)
        {
            LevelComplete.new_total_Coins = LevelComplete.new_total_Coins + 100;
            UnityEngine.Object.Destroy(base.gameObject, 0f);
            this.isCollected = true;
            base.Invoke("Collected", 1f);
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
