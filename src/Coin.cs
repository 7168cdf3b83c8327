using UnityEngine;

/// <summary>
/// A coin is worth the block manager's coinValue at the moment it starts, so coins keep the value
/// of the group that spawned them.
/// </summary>
public class Coin : MonoBehaviour {
    private int value;
    private GameController m_gameController;

    private void Awake() {
        m_gameController = GameObject.Find("UI").GetComponent<GameController>();
    }

    private void Start() {
        value = GameObject.Find("BlockManager").GetComponent<BlockManager>().coinValue;

        transform.GetChild(0).GetComponent<SpriteText>().Text = value.ToString();
        transform.GetChild(1).GetComponent<SpriteText>().Text = "~ " + value.ToString();
    }

    private void Update() {
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            AudioManager.Play("coin_collect");

            // Hides the coin and its value text, and stops it being collected twice, but leaves
            // the popup animation playing until the object is destroyed 1.5 seconds later.
            gameObject.renderer.enabled = false;
            collider.enabled = false;
            m_gameController.ChangeCoinBalance(value);

            transform.GetChild(0).gameObject.SetActive(false);

            transform.GetChild(1).GetComponent<Animation>().Play("CoinAnimation");
            Destroy(gameObject, 1.5f);
        }
    }
}
