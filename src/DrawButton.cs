/*
 * Draws dominoes into the hand on a press during play and keeps the button placed relative to the
 * hand's height. It listens to OrientationChangeListener's static event from Awake until
 * OnDestroy, and it places itself once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawButton : MonoBehaviour
{
    public int NumberOfDrawsPerClick;
    public RectTransform Hand_UI;
    public RectTransform rectTransform;
    public RectTransform Canvas;
    Hand hand;
    DominoGame game;
    void Awake()
    {
        game = GameObject.FindGameObjectWithTag("Game").GetComponent<DominoGame>();
        hand = GameObject.FindGameObjectWithTag("Game").GetComponent<Hand>();
        Canvas = GetComponentInParent<Canvas>().transform as RectTransform;
        rectTransform = transform as RectTransform;
        button = GetComponent<Button>();
        OrientationChangeListener.OrientationChanged += UpdatePos;
    }

    private void Start()
    {
        UpdatePos();
    }

    private void OnDestroy()
    {
        OrientationChangeListener.OrientationChanged -= UpdatePos;
    }

    void UpdatePos()
    {
        if (Canvas == null || rectTransform == null || Hand_UI == null || Camera.main == null)
        {
            return;
        }
        // The y is a quarter of the hand's height, divided by the orthographic size and multiplied
        // by the canvas height: hand 2, size 5 and canvas 1000 give 0.25 * 2 / 5 * 1000 = 100.
        rectTransform.anchoredPosition = new Vector3(rectTransform.anchoredPosition.x, 0.25f * Hand_UI.sizeDelta.y / Camera.main.orthographicSize * Canvas.sizeDelta.y);
    }

    Button button;
    public void OnPress()
    {
        if(game.State != DominoGame.GameState.PLAY)
        {
            return;
        }
        for (int i = 0; i < NumberOfDrawsPerClick; i++)
        {
            hand.Draw();
        }
        // Once the deck is empty the button is switched off, and nothing in this class turns it
        // back on.
        if(game.deckSize == 0)
        {
            button.animator.SetTrigger("Disabled");
            button.interactable = false;
        }
    }
}
