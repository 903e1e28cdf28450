/*
 * Makes Escape, which is also the Android back button, quit the app while this component is
 * enabled. Other scripts reach it through the static Intitial and switch it on or off with
 * SetActiveGameobjectQuitApp.
 */
using UnityEngine;

public class PressBackToQuit : MonoBehaviour
{
   public bool ShowAdIfBack;
   
   private bool shownAd;
   
   
   private static PressBackToQuit intitial = null;
   public static PressBackToQuit Intitial
   {
      get{return intitial;}
   }
   
   void Awake()
   {
      // The latest instance to wake replaces any earlier one; OnDestroy sets the reference back to
      // null.
      intitial = this;
   }

   void Start()
   {
   }

   void OnDestroy()
   {
      intitial = null;
   }

   void Update()
   {
      // Update runs only while the component is enabled, so disabling it turns the quit key off.
      if(Input.GetKeyDown(KeyCode.Escape))
      {
         Application.Quit();
      }
   }
   
   public void SetActiveGameobjectQuitApp(bool value)
   {
      this.enabled = value;
   }
   
   /// <summary>
   /// A parameterless form for UI events that can't pass a bool.
   /// </summary>
   public void ActiveGameObjectQuitApp()
   {
      SetActiveGameobjectQuitApp(true);
   }
}
