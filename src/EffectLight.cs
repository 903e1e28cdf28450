/*
 * Pulses an outline every frame, growing and shrinking both axes of its effect distance together
 * between roughly 1 and 10 in steps of 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectLight : Outline {
  [SerializeField]
  private bool effect = true;

  private float x = 1;
  private float y = 1;

  private float valueChange = 0.1f;

  void Update() {
    if (effect == true) {
      if (x < 1) {
        valueChange = 0.2f;
      } else if (x > 10) {
        valueChange = -0.2f;
      }

      x += valueChange;
      y += valueChange;

      effectDistance = new Vector2(x , y);
    } else {
      return;
    }
  }

}
