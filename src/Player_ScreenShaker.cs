/*
 * Debug keys for the ScreenShaker singleton: S calls Shake with false, W calls Wave with true.
 */
using UnityEngine;
using Dradeno.LevelViews;

public class Player_ScreenShaker : MonoBehaviour
{
  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.S))
    {
      SingletonMB<ScreenShaker>.Instance.Shake(false);
    }
    if (Input.GetKeyDown(KeyCode.W))
    {
      SingletonMB<ScreenShaker>.Instance.Wave(true);
    }
  }
}
