/*
 * Runs the in-game options panel, whose three rows are 0 for light level, 1 for master volume and
 * 2 for resume. Start reads the current values from Menu and the render manager. While the panel
 * is active, each Update reads input, highlights the selected row, moves the slider dots and
 * pushes both values back out.
 */
using UnityEngine;

public class MOptionsInGame : MonoBehaviour
{
   public bool isActive;

   public GameObject VolumeOn;
   public GameObject VolumeOff;
   public GameObject LightsOn;
   public GameObject LightsOff;
   public GameObject ResumeOn;
   public GameObject ResumeOff;
   
   public GameObject VolumeSliderOn;
   public GameObject VolumeSliderOff;
   public GameObject LightSliderOn;
   public GameObject LightSliderOff;
   
   public int currOption;
   public GameObject volumeDot;
   public GameObject lightDot;

   /// <summary>
   /// Kept within 0 to 1 by CheckInput.
   /// </summary>
   public float masterVolume;   

   /// <summary>
   /// Kept within 0 to 6 by CheckInput.
   /// </summary>
   public int lightLevel;   

   public GameObject RenderManager;

   
   private void Start () 
   {
      this.RenderManager = GameObject.Find("RENDER MANAGER");
      this.masterVolume = Menu.masterVolume;
      this.lightLevel = this.RenderManager.GetComponent<RenderSettingsManager>().currDefinitionLvl;
      
      this.ApplyChanges();
   }

   private void Update () 
   {
      if( this.isActive )
      {
         this.CheckInput();
         this.ShowOptions();
         this.ShowDotPosition();
         this.ApplyChanges();
      }
   }
   
   public void Activate()
   {
      this.isActive = true;
   }
   
   public void Deactivate()
   {
      this.isActive = false;
      // Deactivating returns the cursor to the resume row.
      this.currOption = 2;
   }
   
   private void ShowOptions()
   {
      if( this.currOption == 0 )
      {
         this.VolumeOn.SetActive(false);
         this.VolumeOff.SetActive(true);
         this.LightsOn.SetActive(true);
         this.LightsOff.SetActive(false);
         this.ResumeOn.SetActive(false);
         this.ResumeOff.SetActive(true);
      }
      else if( this.currOption == 1 )
      {
         this.VolumeOn.SetActive(true);
         this.VolumeOff.SetActive(false);
         this.LightsOn.SetActive(false);
         this.LightsOff.SetActive(true);
         this.ResumeOn.SetActive(false);
         this.ResumeOff.SetActive(true);
      }
      else if( this.currOption == 2 )
      {
         this.VolumeOn.SetActive(false);
         this.VolumeOff.SetActive(true);
         this.LightsOn.SetActive(false);
         this.LightsOff.SetActive(true);
         this.ResumeOn.SetActive(true);
         this.ResumeOff.SetActive(false);
      }
      // Each slider's highlight follows the highlight of its row.
      this.VolumeSliderOn.SetActive(this.VolumeOn.activeSelf);
      this.VolumeSliderOff.SetActive(this.VolumeOff.activeSelf);
      this.LightSliderOn.SetActive(this.LightsOn.activeSelf);
      this.LightSliderOff.SetActive(this.LightsOff.activeSelf);
   }
   
   private void CheckInput()
   {
      if( cInput.GetKeyDown("Up") )
      {
         this.currOption -= 1;
         if( this.currOption < 0 )
         {
            this.currOption = 0;
         }
      }
      else if( cInput.GetKeyDown("Down") )
      {
         this.currOption += 1;
         if( this.currOption > 2 )
         {
            this.currOption = 2;
         }
      }
      
      if( this.currOption == 0 )
      {
         if( cInput.GetKeyDown("Right") )
         {
            this.lightLevel += 1;
         }
         else if( cInput.GetKeyDown("Left") )
         {
            this.lightLevel -= 1;
         }
         
         // Clamped after any change, so holding a key past the end does nothing.
         this.lightLevel = ( this.lightLevel > 6 ) ? 6: this.lightLevel;
         this.lightLevel = ( this.lightLevel < 0 ) ? 0: this.lightLevel;
      }
      if( this.currOption == 1 )
      {
         if( cInput.GetKeyDown("Right") )
         {
            // Each key press adds twice the fixed timestep, for example 0.04 with a 0.02 step, so
            // 25 presses go from silent to full.
            this.masterVolume += Time.fixedDeltaTime*2;
         }
         else if( cInput.GetKeyDown("Left") )
         {
            this.masterVolume -= Time.fixedDeltaTime*2;
         }
         
         this.masterVolume = ( this.masterVolume > 1 ) ? 1: this.masterVolume;
         this.masterVolume = ( this.masterVolume < 0 ) ? 0: this.masterVolume;
      }
   }
   
   private void ShowDotPosition()
   {   
      // Both dots map their value, from 0 to its maximum, onto local x from -1.7 to 10; light
      // level 3 gives 0.5, so x = 4.15.
      this.volumeDot.transform.localPosition = new Vector3( Mathf.Lerp(-1.7f,10,this.masterVolume), 
                                                            this.volumeDot.transform.localPosition.y, this.volumeDot.transform.localPosition.z);
      this.lightDot.transform.localPosition = new Vector3( Mathf.Lerp(-1.7f,10,(float)this.lightLevel/6), 
                                                           this.lightDot.transform.localPosition.y, this.lightDot.transform.localPosition.z);
   }
   
   /// <summary>
   /// Runs on every active frame, not only on change. The light level reaches the render manager
   /// through SendMessage, and the volume is written to Menu.
   /// </summary>
   private void ApplyChanges()
   {  
      if( this.RenderManager != null )
      {
         this.RenderManager.SendMessage("M_ChangeLight",this.lightLevel);
      }
      Menu.masterVolume = this.masterVolume;
   }
}
