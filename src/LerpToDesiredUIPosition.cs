using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    private RectTransform rt;

    public float ease_factor = 0.1f;
    bool hidden = false;
    
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();   
    }

    // Update is called once per frame
    void Update()
    {
        ProcessControls(); //Toggles hidden if pressed
        Vector2 desiredPosition = Vector2.zero;
        if (hidden)
        {
            desiredPosition = new Vector2(-272f, 0f);
        }
            // Each frame covers a fixed fraction of the remaining distance, so the easing depends
            // on frame rate. With 0.1, a 272-unit gap becomes 244.8.
            rt.anchoredPosition += (desiredPosition - rt.anchoredPosition) * ease_factor;
        
    }

    void ProcessControls() {
        if (Input.GetKeyDown(KeyCode.Space)) {
            hidden = !hidden;
        }
    }
}
