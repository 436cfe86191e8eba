/*
 * Shows a random line from texts, keeps the bubble at the player's position plus Offset, and hides
 * it after timeTextIsShown seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubbleManager : MonoBehaviour
{

    public float timeTextIsShown = 2;
    public GameObject Player;
    public Vector3 Offset ;
    public List<string> texts;
    public Text TextComponent;
    float countdown;
    void Update()
    {
        // living too long 
        if (countdown < 0){
            gameObject.SetActive(false);
            return;
        }

        transform.position = Player.transform.position + Offset;
        countdown -= Time.deltaTime;

    }

    public void ShowRandomText()
    {
        // texts must not be empty; the integer Range excludes its upper bound, so any index from 0
        // to Count - 1 can be picked.
        TextComponent.text = texts[Random.Range(0, texts.Count)];
        gameObject.SetActive(true);
        countdown = timeTextIsShown;
    }
}
