/*
 * Shows an on-screen frame rate averaged over half-second windows. Update sums per-frame rates in
 * static fields, and OnGUI draws the latest average to two decimals.
 */
using UnityEngine;

public class fps : MonoBehaviour {
    private static float frames;
    private static float timeleft;

    private float nowframe;

    private void printFrame() {
        timeleft -= Time.deltaTime;
        // With timeScale 1 and deltaTime 0.02, this adds 50.
        accum += Time.timeScale / Time.deltaTime;
        frames++;

        if (timeleft <= 0.0) {
            nowframe = accum / frames;

            timeleft = 0.5f; //幀率刷新時間間隔
            accum = 0.0f;
            frames = 0;
        }
    }
    private static float accum = 0;

    void Update() {
        printFrame();
    }

    void OnGUI() {
        GUI.Label(new Rect(100, 10, 100, 100), ""+ nowframe.ToString("f2"));
    }


}
