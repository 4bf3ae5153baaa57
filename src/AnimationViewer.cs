/*
 * Draws an immediate-mode panel that plays, pauses and loops the legacy Animation clip named
 * animName on this object, and shows a time slider that can be dragged. OnGUI can run several
 * times per frame and handles the buttons, the loop toggle and the slider in that order. animTime
 * carries the shown time between calls: it is copied from the clip while playing and driven by the
 * slider while paused.
 */
using UnityEngine;

public class AnimationViewer : MonoBehaviour {
    public string animName;
    public float playSpeed = 1f;
    private bool pauseMode = false;
    private bool loopMode = false;

    private Rect playButtonRect = new Rect(10, 110, 60, 30);
    private Rect pauseButtonRect = new Rect(90, 110, 60, 30);
    private Rect loopButtonRect = new Rect(170, 110, 60, 30);

    private Rect timeSliderStdRect = new Rect(10, 180, 500, 16);
    private float timeSliderMinWidth = 16;
    private float timeSliderStdTime = 2;
    private Rect timeLabelRect = new Rect(10, 200, 200, 30);

    private float animTime = 0;

    void OnGUI() {
        // 播放按鈕
        if(GUI.Button(playButtonRect, "Play")) {

            if(animation[animName] != null) {
                pauseMode = false;
                // Pause only sets speed to 0 and does not stop the clip, so restoring playSpeed
                // here is what makes Play resume normal motion.
                animation[animName].speed = playSpeed;
                animation[animName].wrapMode = loopMode ? WrapMode.Loop : WrapMode.Once;
                // StopAll halts any other clip on the component, so only this clip drives the
                // pose.
                animation.Play(animName, PlayMode.StopAll);
                animTime = 0;
            }
        }
        // 暫停按鈕
        if(GUI.Button(pauseButtonRect, "Pause")) {
            if(animation[animName] != null) {
                pauseMode = true;
                animation[animName].speed = 0f;
            }
        }
        // 是否開啟迴圈
        bool isLoopModeTmp = loopMode;
        loopMode = GUI.Toggle(loopButtonRect, loopMode, "Loop");
        // The toggle returns its value on every call, so comparing it with the value from before
        // is how a click is detected; the wrap mode changes only when the value changes.
        if(loopMode != isLoopModeTmp && animation[animName] != null) {
            animation[animName].wrapMode = loopMode ? WrapMode.Loop : WrapMode.Once;
            // 如果沒有播放動畫則進行播放
            if(!pauseMode && !animation.IsPlaying(animName)) {
                // Restarts only when not paused and the clip has stopped, for example a Once clip
                // that has already reached its end.
                animation.Play(animName, PlayMode.StopAll);
            }
        }

        if(!string.IsNullOrEmpty(animName) && animation[animName] != null) {
            AnimationState state = animation[animName];

            // 顯示Slider
            Rect realSliderRect = timeSliderStdRect;
            // 如果動畫總長度<2秒，會有最小寬度設定
            if(state.length < timeSliderStdTime) {
                // Clips shorter than timeSliderStdTime get a narrower slider, never below the
                // 16-pixel minimum. A 1-second clip gives Lerp(16, 500, 0.5) = 258 pixels; clips
                // of 2 seconds or more get the full 500.
                realSliderRect.width = Mathf.Lerp(timeSliderMinWidth, timeSliderStdRect.width, state.length / timeSliderStdTime);
            }
            // 可以拉動Slider
            float sliderTime = GUI.HorizontalSlider(realSliderRect, animTime, 0, state.length);
            // The slider writes back only while paused. During playback, any drag is replaced on
            // the next call by the clip's own time.
            if(pauseMode) {
                if(sliderTime != animTime) {
                    animTime = sliderTime;
                    // Sampling applies the pose directly, since a paused clip would not update on
                    // its own; the paused state takes the time too, or its next sample undoes it.
                    gameObject.SampleAnimation(state.clip, animTime);
                    state.time = animTime;
                }
            } else {
                // Keeps the slider and the label following playback.
                animTime = state.time;
            }

            // 顯示動畫時間 
            GUI.Label(timeLabelRect, string.Format("{0:F3}/{1:F3}", animTime, animation[animName].length));
        }

    }

}
