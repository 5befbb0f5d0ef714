/*
 * Copies GameManager.instance.checkPointInfo into the attached TextMesh each frame and flashes the
 * text red whenever it changes.
 */
using UnityEngine;

public class CheckpointsInfoScript : MonoBehaviour {

    private Color initialColor;
    private TextMesh textMesh;
    private int frameCounter = 0;

    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        initialColor = textMesh.color;
    }

    void Update()
    {
        if (textMesh.text != GameManager.instance.checkPointInfo)
        {
            textMesh.text = GameManager.instance.checkPointInfo;

            textMesh.color = Color.red;
            frameCounter = 0;
        }
        else
        {
            frameCounter++;

            // The counter restarts at 0 on a change, so the starting color returns 30 frames
            // later.
            if (frameCounter % 30 == 0)
            {
                textMesh.color = initialColor;
            }
        }
    }
}
