/*
 * Reveals the attached UI Text one character every delay seconds, starting empty and ending with
 * the full text, and keeps the referenced player movement disabled until the whole text is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TypewriterEffect : MonoBehaviour
{

    [SerializeField] private float delay = 0.1f;
    public ArrowKeyMovement player_movement; 
    private string full_text;
    private string cur_text = "";

    // Start is called before the first frame update
    void Start()
    {
        full_text = GetComponent<Text>().text;
        GetComponent<Text>().text = "";
        StartCoroutine(ShowText());
    }

    IEnumerator ShowText()
    {
        player_movement.enabled = false;
        // The inclusive bound makes the last step show the whole string; a 5-character text takes
        // 6 steps, about 0.6 s at the default delay.
        for(int i=0; i<=full_text.Length; i++)
        {
            cur_text = full_text.Substring(0, i);
            GetComponent<Text>().text = cur_text;
            yield return new WaitForSeconds(delay);
        }
        player_movement.enabled = true;
    }
}
