/*
 * Runs an in-game collection menu of found items: each entry in menuObjectList has a 3D object,
 * pages of localized text and a seen flag, and only seen entries can be browsed. Start localizes
 * each entry's pages and name, builds its display strings and parks its object off screen. Update
 * then handles input, slides the selected object in and the previous one out along local z, and
 * shows pages in a text balloon. currObjId is the cursor that the balloon, paging, slider and name
 * label all read, with -1 meaning nothing is seen. Other scripts mark entries seen by name through
 * SetSeened, restore saved flags with SetSavedReferences, and switch the twin riddle entry between
 * its variants.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

public class MObjectsInGame : MonoBehaviour
{
    /// <summary>
    /// When false, Update skips input, the name label, the slider and delayed text, but objects
    /// still animate and the page counter still updates.
    /// </summary>
    public bool isActive;
    public List<MenuObject> menuObjectList;

    /// <summary>
    /// Local z range of the slider dot: the first seen entry puts it at sliderTop and the last at
    /// sliderBot, as computed in SetSliderFeedBack.
    /// </summary>
    public float sliderTop       = -15;
    public float sliderBot       = -39;

    /// <summary>
    /// The z target the deselected object slides to. ManageInputs flips it between the up and down
    /// values so the outgoing object leaves on the side opposite to where the incoming one enters.
    /// </summary>
    private float outScreenPosition;
    public float outScreenPositionUp;
    public float outScreenPositionDown;
    /// <summary>
    /// Multiplied by Time.fixedDeltaTime to give the per-frame Lerp fraction in ShowCurrObj.
    /// </summary>
    public float transitionSpeed = 2;
    /// <summary>
    /// lastObjId is the index that slides out toward outScreenPosition; currObjId is the selected
    /// index, or -1 while no entry is seen.
    /// </summary>
    public int lastObjId;
    public int currObjId;
    public int nextObjId;

    /// <summary>
    /// Page indicator dots in the balloon, chosen by ShowText from the current page. dotHas shows
    /// while an entry with text is selected and the balloon is closed.
    /// </summary>
    public GameObject dotL;
    public GameObject dotM;
    public GameObject dotR;
    public GameObject dotHas;

    public GameObject menuSeta;
    public GameObject menuCaption;
    public GameObject sliderDot;

    public bool isTextActive;
    public GameObject balloon;
    public TextMesh text;

    public TextMesh pageCountLeft;
    public TextMesh pageCountBotton;
    public TextMesh popName;

    public TextAsset emptyText;

    /// <summary>
    /// One-shot debug switches: Update applies them and clears them in the same frame.
    /// </summary>
    public bool debugMarkAll;
    public bool debugUnmarkAll;

    /// <summary>
    /// Set by ShowTextWithDelay. Update opens the balloon once showTextDelay real-time seconds have
    /// passed since showTextStartTime.
    /// </summary>
    public bool showText;
    public float showTextDelay;
    private float showTextStartTime;

    public TwinRiddleReferences twinRiddleReferences;
    /// <summary>
    /// Which twin riddle variants the player has met; CheckTwinRiddles and PopulateTwinRiddle
    /// choose the entry's graphic and text from them.
    /// </summary>
    public bool twinRiddleSawSouth;
    public bool twinRiddleSawNorth;
    public bool twinRiddleSawAll;

    private TranslationManager transManRef;

    /// <summary>
    /// One menu entry. Only name and hasBeenSeen go through the custom serialization, so saved data
    /// carries just the seen flags, which SetSavedReferences matches back by name.
    /// </summary>
    [Serializable]
    public class MenuObject : ISerializable
    {
      public string name;
      [HideInInspector]
      public string localizedName;
      public GameObject gameObject;
      public bool hasBeenSeen;
      public bool noText;
      public List<TextAsset> textList;

      /// <summary>
      /// One display string per page, built from textList by SetUpStrings; the balloon shows
      /// textToDisplay[currTextPage].
      /// </summary>
      public List<string> textToDisplay;
      public int currTextPage;
      /// <summary>
      /// The local z the object rests at when selected, captured in Start before the object is
      /// moved off screen.
      /// </summary>
      public float startPosition;

         /// <summary>
         /// Deserialization constructor: it fills only name and hasBeenSeen and leaves the lists
         /// and object references null, so such copies serve only as seen-flag records.
         /// </summary>
         public MenuObject(SerializationInfo info, StreamingContext ctxt)
         {
            this.name = (string)info.GetValue("name", typeof(string));
            this.hasBeenSeen = (bool)info.GetValue("hasBeenSeen", typeof(bool));
         }
         
         public void GetObjectData(SerializationInfo  info, StreamingContext ctxt)
         {
            info.AddValue("name", this.name);  
            info.AddValue("hasBeenSeen", this.hasBeenSeen);
         }

      /// <summary>
      /// Compares with textList's count, so textList and textToDisplay must hold the same number of
      /// pages.
      /// </summary>
      public bool IsLastPage()
      {
         if( this.currTextPage == this.textList.Count-1 )
         {
            return true;
         } 
         return false;
      }

      /// <summary>
      /// Localizes the entry for a non-English language. Each page asset is swapped for the
      /// resource named after it plus an underscore and the language, and a missing one logs an
      /// error and pauses the editor. Specific entry and language pairs then drop or add a page.
      /// The name comes from the line of a per-language remarks asset whose index is remarkNumber,
      /// which Start passes as the entry's index in menuObjectList.
      /// </summary>
      public void SetUpTranslatedTexts( TranslationManager.Languages currLang, int remarkNumber )
      {
         if( currLang != TranslationManager.Languages.en_us )
         {
            // For these entries the Czech text has one page fewer, so the last page is dropped
            // before the swap loop.
            if( remarkNumber == 1 && currLang == TranslationManager.Languages.cz )
            {
               this.textList.RemoveAt(textList.Count-1);
            }
			if( remarkNumber == 8 && currLang == TranslationManager.Languages.cz )
            {
               this.textList.RemoveAt(textList.Count-1);
            }
            for( int i = 0; i < this.textList.Count; i++ )
            {
               // Entries flagged noText keep their assets untouched.
               if( !this.noText )
               {
                  if( Resources.Load( this.textList[i].name+"_"+currLang.ToString() ) != null )
                  {
                     this.textList[i] = Resources.Load( this.textList[i].name+"_"+currLang.ToString() ) as TextAsset;
                  }
                  else
                  {
                     Debug.LogError (this.name+": Failed to find "+this.textList[i].name+"_"+currLang.ToString()+".txt!");
                      Debug.Break ();
                  }
               }
               else
               {
                  print("has no text, nothing to see here.");
               }
            }
			
			
	

            
            // Extra pages for these language and entry pairs are appended after the swap loop, so
            // they are already localized and are not swapped again.
            if( remarkNumber == 29 && currLang == TranslationManager.Languages.pt_br )
            {
               TextAsset addText = Resources.Load( "SU_Hexa b_pt_br" ) as TextAsset;
               textList.Add (addText);
            }  
            if( remarkNumber == 29 && currLang == TranslationManager.Languages.fr )
            {
               TextAsset addText = Resources.Load( "SU_Hexa b_fr" ) as TextAsset;
               textList.Add (addText);
            }  
			
			
			
			
						
			
			
            if( remarkNumber == 0 && currLang == TranslationManager.Languages.cz )
            {
               TextAsset addText = Resources.Load( "0_Controls c_cz" ) as TextAsset;
               textList.Add (addText);
            }  
            if( remarkNumber == 11 && currLang == TranslationManager.Languages.ge )
            {
               TextAsset addText = Resources.Load( "A2_R2_Letter e_ge" ) as TextAsset;
               textList.Add (addText);
            } 
            if( remarkNumber == 19 && currLang == TranslationManager.Languages.ge )
            {
               TextAsset addText = Resources.Load( "A3_R6b Notes d_ge" ) as TextAsset;
               textList.Add (addText);
            }    
			if( remarkNumber == 29 && currLang == TranslationManager.Languages.ge )
            {
               TextAsset addText = Resources.Load( "SU_Hexa b_ge" ) as TextAsset;
               textList.Add (addText);
            }              
			
            if( remarkNumber == 11 && currLang == TranslationManager.Languages.ru )
            {
               TextAsset addText = Resources.Load( "A2_R2_Letter e_ru" ) as TextAsset;
               textList.Add (addText);
            } 
            if( remarkNumber == 18 && currLang == TranslationManager.Languages.ru )
            {
               TextAsset addText = Resources.Load( "A3_R6b Letters e_ru" ) as TextAsset;
               textList.Add (addText);
            }            
            if( remarkNumber == 19 && currLang == TranslationManager.Languages.ru )
            {
               TextAsset addText = Resources.Load( "A3_R6b Notes d_ru" ) as TextAsset;
               textList.Add (addText);
            }            
			if( remarkNumber == 29 && currLang == TranslationManager.Languages.ru )
            {
               TextAsset addText = Resources.Load( "SU_Hexa b_ru" ) as TextAsset;
               textList.Add (addText);
            }            
            

            if( remarkNumber == 19 && currLang == TranslationManager.Languages.pl )
            {
               TextAsset addText = Resources.Load( "A3_R6b Notes d_pl" ) as TextAsset;
               textList.Add (addText);
            }    
			            
			           

            // Splits on newline and takes line remarkNumber, so the remarks file must list names
            // in menu order and hold at least as many lines as entries. For example, entry 3 takes
            // the fourth line.
            TextAsset remarksAsset = Resources.Load( "Remarks_"+currLang.ToString() ) as TextAsset;
            string[] splitList = (remarksAsset.ToString().Split("\n"[0]));
            this.localizedName = splitList[remarkNumber];
         
		}
         else
         {
            // English uses the inspector name as it is.
            this.localizedName = name;
         }             
      }
      
      /// <summary>
      /// Replaces each three-letter placeholder in every page with the current binding text of the
      /// matching cInput action. It must run after SetUpStrings because it edits textToDisplay, and
      /// Start calls it only for the first entry.
      /// </summary>
      public void SetUpControlText()
      {
         for( int i = 0; i < this.textToDisplay.Count; i++ )
         {
            var resultString = textToDisplay[i];

            resultString = resultString.Replace("ACT", cInput.GetText("Action", 1));
            resultString = resultString.Replace("STE", cInput.GetText("Stealth", 1));
            resultString = resultString.Replace("INV", cInput.GetText("Investigate", 1));
            resultString = resultString.Replace("CAN", cInput.GetText("Cancel", 1));
            resultString = resultString.Replace("MEN", cInput.GetText("Menu", 1));
            resultString = resultString.Replace("MAP", cInput.GetText("Map", 1));
            resultString = resultString.Replace("UPP", cInput.GetText("Up", 1));
            resultString = resultString.Replace("DOW", cInput.GetText("Down", 1));
            resultString = resultString.Replace("LEF", cInput.GetText("Left", 1));
            resultString = resultString.Replace("RIG", cInput.GetText("Right", 1));
            // Runs last so it matches the arrow key names as they come out of the substitutions
            // above and collapses them into one phrase.
            resultString = resultString.Replace("UpArrow, LeftArrow, DownArrow, RightArrow","Arrow Keys");

            this.textToDisplay[i] = resultString;
         }           
      }
      
      /// <summary>
      /// Appends the text of the first iterations pages without clearing the list first. Start
      /// passes the full page count, so each page gets one string.
      /// </summary>
      public void SetUpStrings( int iterations )
      {
         if( !this.noText )
         {      
            for (int i = 0; i < iterations; i++) 
            {       
               this.textToDisplay.Add (this.textList[i].text);
            }
         }
      }
   }
   
   /// <summary>
   /// Materials and texts for the twin riddle entry's three variants: south, north and both.
   /// </summary>
   [Serializable]
   public class TwinRiddleReferences
   {  
      public Material southGraphic;
      public Material northGraphic;
      public Material allGraphic;
      
      public TextAsset textSouth;
      public TextAsset textNorth;
      public TextAsset textAll;
      
      /// <summary>
      /// Swaps each variant text for the resource named after it plus an underscore and the
      /// language; English keeps the inspector assets.
      /// </summary>
      public void SetUpTranslatedTexts( TranslationManager.Languages currLang )
      {
         if( currLang != TranslationManager.Languages.en_us )
         {
            textSouth = ( Resources.Load( textSouth.name+"_"+currLang.ToString() ) ) as TextAsset;
            textNorth = ( Resources.Load( textNorth.name+"_"+currLang.ToString() ) ) as TextAsset;
            textAll = ( Resources.Load( textAll.name+"_"+currLang.ToString() ) ) as TextAsset;
         }
      }

   }

	/// <summary>
	/// Setup order matters. Each entry's resting z is saved before the object is pushed to
	/// outScreenPositionDown. Localization must come before SetUpStrings, which reads the swapped
	/// assets. PopulateTwinRiddle runs last because it overwrites textToDisplay[0], which exists
	/// only after SetUpStrings. Requires an object named RENDER MANAGER that carries a
	/// TranslationManager.
	/// </summary>
	private void Start () 
   {
      transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
      pageCountBotton.gameObject.SetActive(false);
      this.outScreenPosition = this.outScreenPositionUp;
      for( int i = 0; i < this.menuObjectList.Count; i++ )
      {
        this.menuObjectList[i].startPosition = this.menuObjectList[i].gameObject.transform.localPosition.z;
        this.menuObjectList[i].gameObject.transform.localPosition = new Vector3( this.menuObjectList[i].gameObject.transform.localPosition.x, 
                                                                                 this.menuObjectList[i].gameObject.transform.localPosition.y, 
                                                                                 this.outScreenPositionDown );
        
        this.menuObjectList[i].SetUpTranslatedTexts( this.transManRef.currentLanguage, i );
        this.menuObjectList[i].SetUpStrings( this.menuObjectList[i].textList.Count );
      }

      this.twinRiddleReferences.SetUpTranslatedTexts( this.transManRef.currentLanguage );
      
      
      // Only the first entry gets key bindings substituted into its text.
      this.menuObjectList[0].SetUpControlText();
      this.HideText();
      this.currObjId = 0;

      this.PopulateTwinRiddle();
   }

   private void Update () 
   {   
      // Uses realtimeSinceStartup, so the delay keeps running while timeScale is zero. For
      // example, a 0.5 delay started at 10.0 opens the balloon on the first active frame after
      // 10.5.
      if( this.isActive && this.showText && (Time.realtimeSinceStartup-this.showTextDelay) > this.showTextStartTime )
      {
         this.ShowText();
         this.showText = false;
      }

      // DEBUG
      if( this.debugMarkAll )
      {
         this.DebugMarkAll();
         this . debugMarkAll = false;
      }
      if( this.debugUnmarkAll )
      {
         this.DebugUnMarkAll();
         this.debugUnmarkAll = false;
      }
      if( this.isActive )
      {
         // ManageInputs sets -1 when nothing is seen, and the label then falls back to emptyText.
         if( this.currObjId != -1 )
         {  
            this.popName.text = this.menuObjectList[this.currObjId].localizedName; 
         }
         else
         {  
            this.popName.text = emptyText.text; 
         }  
         this.SetSliderFeedBack();
         this.ManageInputs();
      }
      // Runs even while the menu is inactive, so objects keep settling into place.
      this.ShowCurrObj();
      // GetVirtualTotalObj returns the seen count minus one, so this shows seen entries over all
      // entries: 3 seen of 10 gives 3/10.
      pageCountLeft.text = ( this.GetVirtualTotalObj()+1 ).ToString()+"/"+this.menuObjectList.Count.ToString();
   }

   /// <summary>
   /// Handles one frame of menu input. With nothing seen it parks the cursor at -1. With the
   /// balloon open, the confirm, left and right keys page through the text and the list does not
   /// move. Otherwise confirm opens page 0, and Up or Down move to the previous or next seen entry,
   /// wrapping around.
   /// </summary>
   private void ManageInputs()
   {
      // Check so that the player won't exit the menu if he/she has seen nothing.
      int totalSeen = 0;
      foreach( MenuObject menuObjectListChecker in this.menuObjectList )
      {
         if( menuObjectListChecker.hasBeenSeen )
         {
            totalSeen += 1;
         }
      }

      // Returning here also keeps the index lookups below from running with -1.
      if( totalSeen == 0)
      {
         this.currObjId = -1;
         return;
      }

      // TextBox manipulation
      if( !this.isTextActive )
      {
         // No return follows this branch, so an Up or Down press in the same frame still moves the
         // list.
         if( cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("MenuConfirm") )
         {
            this.menuObjectList[ this.currObjId ].currTextPage = 0;
            this.ShowText();
         }


      }
      else
      {
         if( cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("MenuConfirm") )
         {  
            if( this.menuObjectList[ this.currObjId ].IsLastPage() )
            {
               this.HideText( );
            }
            else
            {
               this.NextText();
            }
         }
         else if( cInput.GetKeyDown("Right") )
         {
            this.NextText();
         }
         else if( cInput.GetKeyDown("Left") )
         {
            this.PreviousText();
         } 
         return;
      }

      // List manipulation
      totalSeen = 0;
      foreach( MenuObject menuObjectListChecker in this.menuObjectList )
      {
         if( menuObjectListChecker.hasBeenSeen )
         {
            totalSeen += 1;
         }
      }

      // Moves to the previous seen entry, wrapping from 0 to the end; the search always ends
      // because at least one entry is seen. Example: with five entries, only 0 and 3 seen, and the
      // cursor on 0, it wraps to 4, skips it and stops at 3.
      if( cInput.GetKeyDown("Up") && totalSeen >= 1 )
      {   
         if( this.currObjId != this.menuObjectList.Count || this.currObjId != -1 )
         {
            this.lastObjId = this.currObjId ;
         }
         this.currObjId -= 1;
         if( this.currObjId <= -1 )
         {
            this.currObjId = this.menuObjectList.Count-1;
         }
          
         while( !this.menuObjectList[this.currObjId].hasBeenSeen )
         {
            this.currObjId -= 1;
            if( this.currObjId == -1 )
            {
               this.currObjId = this.menuObjectList.Count-1;
            }
         }

         // The new object jumps to outScreenPositionUp and slides in from there, while the old one
         // slides out toward outScreenPositionDown. With a single seen entry the cursor lands back
         // on the same object, so that object is left in place.
         if( totalSeen > 1 )
         {
            this.menuObjectList[this.currObjId].gameObject.transform.localPosition = new Vector3( this.menuObjectList[this.currObjId].gameObject.transform.localPosition.x, 
                                                                                                  this.menuObjectList[this.currObjId].gameObject.transform.localPosition.y, 
                                                                                                  this.outScreenPositionUp );

            this.outScreenPosition = this.outScreenPositionDown;
         }
      }
      else if( cInput.GetKeyDown("Down") && totalSeen >= 1 )
      {    
         if( this.currObjId != this.menuObjectList.Count || this.currObjId != -1 )
         {
            this.lastObjId = this.currObjId ;
         }
         // Mirrors Up. It steps forward, wraps to 0 past the end and skips unseen entries; the new
         // object enters from outScreenPositionDown while the old one leaves upward.
         this.currObjId += 1;
         if( this.currObjId >= this.menuObjectList.Count )
         {
            this.currObjId = 0;
         }
         
         while( !this.menuObjectList[this.currObjId].hasBeenSeen )
         {
            this.currObjId += 1;
            if( this.currObjId == this.menuObjectList.Count )
            {
               this.currObjId = 0;
            }
         }
         
         if( totalSeen > 1 )
         {
            this.menuObjectList[this.currObjId].gameObject.transform.localPosition = new Vector3( this.menuObjectList[this.currObjId].gameObject.transform.localPosition.x, 
                                                                                                  this.menuObjectList[this.currObjId].gameObject.transform.localPosition.y, 
                                                                                                  this.outScreenPositionDown );
            
            this.outScreenPosition = this.outScreenPositionUp;
         }
      }
      
      
      
   }

   /// <summary>
   /// Positions every entry's object along local z each frame: the selected one eases toward its
   /// startPosition, the last one eases toward outScreenPosition, and all others snap there. The
   /// ease fraction is transitionSpeed times fixedDeltaTime, for example 2 × 0.02 = 0.04, so the
   /// object closes 4 percent of the remaining gap each frame whatever the frame time.
   /// </summary>
   private void ShowCurrObj()
   {
      for( int i = 0; i < this.menuObjectList.Count; i++ )
      {
         // An entry whose object was destroyed is removed, and the pass ends for this frame
         // because the indices after it have shifted.
         if( this.menuObjectList[ i ].gameObject == null )
         {
            this.menuObjectList.Remove( this.menuObjectList[ i ] );
            break;
         }   
         // dotHas hides when there is no selection or the entry has no text; otherwise it shows
         // only while the balloon is closed.
         if( this.currObjId == -1 || this.menuObjectList[this.currObjId].noText )
         {
           this.dotHas.SetActive(false);
         }
         else if( !this.balloon.activeSelf )
         {   
            this.dotHas.SetActive(true);
         }
            if( i == this.currObjId )
         {   
            this.menuObjectList[i].gameObject.transform.localPosition = new Vector3( this.menuObjectList[i].gameObject.transform.localPosition.x, 
                                                                                     this.menuObjectList[i].gameObject.transform.localPosition.y, 
                                                                                     Mathf.Lerp( this.menuObjectList[i].gameObject.transform.localPosition.z, 
                                                                                                 this.menuObjectList[i].startPosition,
                                                                                                 this.transitionSpeed*Time.fixedDeltaTime ) );     
         }
         else if( i == this.lastObjId )
         {   
            this.menuObjectList[i].gameObject.transform.localPosition = new Vector3( this.menuObjectList[i].gameObject.transform.localPosition.x, 
                                                                                     this.menuObjectList[i].gameObject.transform.localPosition.y, 
                                                                                     Mathf.Lerp( this.menuObjectList[i].gameObject.transform.localPosition.z, 
                                                                                                 this.outScreenPosition,
                                                                                                 this.transitionSpeed*Time.fixedDeltaTime ) );    
         }
         else
         {   
            this.menuObjectList[i].gameObject.transform.localPosition = new Vector3( this.menuObjectList[i].gameObject.transform.localPosition.x, 
                                                                                     this.menuObjectList[i].gameObject.transform.localPosition.y, 
                                                                                     this.outScreenPosition);
	      }
      }
   }

   /// <summary>
   /// Requests the balloon for later; Update opens it once the delay has passed and the menu is
   /// active.
   /// </summary>
   public void ShowTextWithDelay( )
   {
      this.showText = true;
      this.showTextStartTime = Time.realtimeSinceStartup;
   }

   /// <summary>
   /// Opens the balloon on the selected entry's current page and hides the menu arrow and caption.
   /// Multi-page entries show a counter such as 2 / 3, and the dots show right only on the first
   /// page, left and right in between, and left and middle on the last. Single-page entries show
   /// only the middle dot. currObjId must be a valid index, and a textless entry leaves everything
   /// unchanged.
   /// </summary>
   public void ShowText( )
   {
     
      if( !menuObjectList[this.currObjId].noText )
      {
         dotHas.SetActive(false);
         menuSeta.renderer.enabled = false;
         menuCaption.renderer.enabled = false;
         this.isTextActive = true;
         this.balloon.SetActive( true );
         this.text.renderer.enabled = true;
         this.text.text = this.menuObjectList[ this.currObjId ].textToDisplay[ this.menuObjectList[ this.currObjId ].currTextPage ];
         if( this.menuObjectList[ this.currObjId ].textList.Count > 1 )
         {
            this.pageCountBotton.gameObject.SetActive(true);
            this.pageCountBotton.text = ( this.menuObjectList[ this.currObjId ].currTextPage+1)+" / "+this.menuObjectList[ this.currObjId ].textList.Count;
            if( this.menuObjectList[ this.currObjId ].currTextPage == 0 )
            {
               this.dotL.SetActive(false);
               this.dotM.SetActive(false);
               this.dotR.SetActive(true);
            }
            else if( this.menuObjectList[ this.currObjId ].currTextPage > 0 &&
                     this.menuObjectList[ this.currObjId ].currTextPage < this.menuObjectList[ this.currObjId ].textList.Count-1 )
            {
               this.dotL.SetActive(true);
               this.dotM.SetActive(false);
               this.dotR.SetActive(true);
            }
            else if( this.menuObjectList[ this.currObjId ].currTextPage == this.menuObjectList[ this.currObjId ].textList.Count-1 )
            {
               this.dotL.SetActive(true);
               this.dotR.SetActive(false);
               this.dotM.SetActive(true);
            }
         }
         else
         {  
            this.pageCountBotton.gameObject.SetActive(false);
            this.dotL.SetActive(false);
            this.dotR.SetActive(false);
            this.dotM.SetActive(true);
         }
      }
   }

   /// <summary>
   /// Restores the closed state: balloon, text, counter and page dots off; menu arrow, caption and
   /// dotHas on; any pending delayed show cancelled.
   /// </summary>
   public void HideText( )
   {
      this.pageCountBotton.gameObject.SetActive(false);
      this.dotL.SetActive(false);
      this.dotR.SetActive(false);
      this.dotM.SetActive(false);
      this.dotHas.SetActive(true);
      this.isTextActive = false;
      this.balloon.SetActive( false );
      this.text.renderer.enabled = false;
      this.menuSeta.renderer.enabled = true;
      this.menuCaption.renderer.enabled = true;
      this.showText = false;
   }

   /// <summary>
   /// Stops at the last page and redraws; when confirm is pressed on the last page, ManageInputs
   /// closes the balloon instead of calling this.
   /// </summary>
   private void NextText()
   {
      if( this.menuObjectList[ this.currObjId ].currTextPage < this.menuObjectList[ this.currObjId ].textList.Count-1 )
      {
         this.menuObjectList[ this.currObjId ].currTextPage += 1;
      }
         
      this.ShowText();
   }

   /// <summary>
   /// Stops at page 0 and redraws.
   /// </summary>
   private void PreviousText()
   {
      if( this.menuObjectList[ this.currObjId ].currTextPage > 0 )
      {
         this.menuObjectList[ this.currObjId ].currTextPage -= 1;
      }
         
      this.ShowText();
   }
         
   /// <summary>
   /// Returns the nearest seen index before the cursor, wrapping around, without moving the cursor.
   /// At least one entry must be seen, since the search only stops on a seen entry.
   /// </summary>
   private int LastObjId()
   {

      int tempCurrObjID = this.currObjId-1;
      if( tempCurrObjID == -1 )
      {
         tempCurrObjID = this.menuObjectList.Count -1;
      }

      while( !this.menuObjectList[tempCurrObjID].hasBeenSeen )
      {
         tempCurrObjID -= 1;
         if( tempCurrObjID == -1 )
         {
            tempCurrObjID = this.menuObjectList.Count-1;
         }
      }

      return tempCurrObjID;
   }
         
   /// <summary>
   /// Forward counterpart of LastObjId, wrapping from the end back to 0.
   /// </summary>
   private int NextObjId()
   {
      int tempCurrObjID = this.currObjId+1;
      if( tempCurrObjID == this.menuObjectList.Count )
      {
         tempCurrObjID = 0;
      }
         
      while( !this.menuObjectList[tempCurrObjID].hasBeenSeen )
      {
         tempCurrObjID += 1;
         if( tempCurrObjID == this.menuObjectList.Count )
         {
            tempCurrObjID = 0;
         }
      }

      return tempCurrObjID;
   }

   /// <summary>
   /// Matches by inspector name whether the entry has been seen or not; HasBeenSeen also requires
   /// the flag.
   /// </summary>
   public bool HasObj( string name)
   {  
      foreach( MenuObject menuObject in this.menuObjectList )
      {
         if( menuObject.name == name )
		  {
              return true;
         }
      }
      return false;
   }

   /// <summary>
   /// Sets the seen flag of the first entry with this name and moves the cursor to it, so a match
   /// at index 4 leaves currObjId at 4. With no match the counter reaches the list count and the
   /// previous cursor is restored. Each call also grants ACH_DETECTIVE through the SteamStats
   /// object once every entry is seen, unless it is already granted.
   /// </summary>
   public void SetSeened( string name, bool state )
   {
      int prevObjId = this.currObjId;
		this.currObjId = 0;
		
      foreach( MenuObject menuObject in this.menuObjectList )
      {
         if( menuObject.name == name )
         {  
            menuObject.hasBeenSeen = state;
            break;
         }
		this.currObjId +=1;
      }
      if( this.currObjId == this.menuObjectList.Count )
      {
         this.currObjId = prevObjId;
      }

      if( CheckForAchievement() )
      {
         SteamStats achObject = GameObject.Find("SteamStats").GetComponent< SteamStats >();
         if ( !achObject.GetAchievementStatus("ACH_DETECTIVE") )
         {
            achObject.BestowAchievement("ACH_DETECTIVE");
         }
      }
   }

   /// <summary>
   /// Applies saved seen flags by name, so order and unknown names do not matter; afterwards the
   /// cursor sits on the last matched name.
   /// </summary>
   public void SetSavedReferences( List<MenuObject>  savedMenuList )
   {
       foreach( MenuObject menuObject in savedMenuList )
       { 
         SetSeened( menuObject.name, menuObject.hasBeenSeen );
       }
   }

   /// <summary>
   /// Clears every seen flag and returns the live list itself, so later flag changes show in the
   /// returned list.
   /// </summary>
   public List<MenuObject> GetBlankList()
   {
       foreach( MenuObject menuObject in this.menuObjectList )
       { 
         SetSeened( menuObject.name, false );
       }
       return menuObjectList;
   }
   
   /// <summary>
   /// Places the slider dot by the cursor's rank among seen entries. Example: with 3 seen and the
   /// cursor on the second, rank 1 over 2 gives 0.5, so z = -15 + 0.5 × (-39 - -15) = -27. With a
   /// single seen entry the divisor would be 0, so the dot is left where it is.
   /// </summary>
   public void SetSliderFeedBack()
   {
      if( this.GetVirtualTotalObj() > 0 )
      {
         float interpolatedValue = ( (float) this.GetVirtualCurrObjID()/(float) this.GetVirtualTotalObj()) * (this.sliderBot - this.sliderTop) + this.sliderTop;
        this.sliderDot.transform.localPosition = new Vector3 ( this.sliderDot.transform.localPosition.x, 
                                                               this.sliderDot.transform.localPosition.y, 
                                                               interpolatedValue ); 
      }
   }
   
   /// <summary>
   /// Counts seen entries up to and including the cursor and subtracts one, which gives the
   /// cursor's rank among seen entries. If the cursor is on an unseen entry, this is the rank of
   /// the previous seen one. Returns -99 when the cursor is outside the list, such as at -1.
   /// </summary>
   public int GetVirtualCurrObjID()
   {
      int toReturn = 0;

      for( int i = 0; i <= this.menuObjectList.Count-1; i++ )
      {
         if( this.menuObjectList[i].hasBeenSeen )
         {
            toReturn += 1;
         }
         if( i == this.currObjId )
         {
            return toReturn-1;
         }
      }
      return -99;
   }
   
   /// <summary>
   /// The seen count minus one, which is the highest rank; -1 when nothing is seen.
   /// </summary>
   public int GetVirtualTotalObj()
   {
      int toReturn = 0;
      foreach( MenuObject menuObject in this.menuObjectList )
      {
         if( menuObject.hasBeenSeen )
         {
            toReturn += 1;
         }
      }
      return toReturn-1;
   }

   public bool HasBeenSeen( string name )
   {
      foreach( MenuObject menuObject in this.menuObjectList )
      {
         if( menuObject.name == name && menuObject.hasBeenSeen)
         {
            return true;
         }
      }
      return false;
   }

   public void DebugMarkAll()
   {
      foreach( MenuObject menuObject in this.menuObjectList )
         menuObject.hasBeenSeen = true;
   }

   public void DebugUnMarkAll()
   {
      foreach( MenuObject menuObject in this.menuObjectList )
         menuObject.hasBeenSeen = false;
   }   

   /// <summary>
   /// True only when every entry is seen, and also for an empty list.
   /// </summary>
   public bool CheckForAchievement()
   {
      foreach( MenuObject menuObject in this.menuObjectList )
      {
         if( !menuObject.hasBeenSeen)
         {
            return false;
         }
      }
      return true;
   }
   
   /// <summary>
   /// Advances the twin riddle by scene. In A2_R9b the south variant comes first, and having met
   /// north upgrades it to all; A2_R13 does the same with north and south swapped. Once all has
   /// been met, the type passed matches none of SetTwinRiddle's cases, so nothing changes there.
   /// The cursor is reset to 0, and PopulateTwinRiddle reapplies the graphic and text.
   /// </summary>
   public void CheckTwinRiddles()
   {
      this.currObjId = 0;
      
      if(Application.loadedLevelName == "A2_R9b")
      {
         if( this.twinRiddleSawAll )
         {
            this.SetTwinRiddle("jojoca");
         }
         else if( this.twinRiddleSawNorth )
         {
            this.SetTwinRiddle("all");
         }
         else
         {
            this.SetTwinRiddle("south");
         }
      }
      else if(Application.loadedLevelName == "A2_R13")
      {
         if( this.twinRiddleSawAll )
         {
            this.SetTwinRiddle("jojoca");
         }
         else if( this.twinRiddleSawSouth )
         {
            this.SetTwinRiddle("all");
         }
         else
         {
            this.SetTwinRiddle("north");
         }
      }
      
      this.PopulateTwinRiddle();
   }
   
   /// <summary>
   /// Applies the twin riddle entry's graphic and first page from the flags. With both north and
   /// south met but not all, no case matches and the entry keeps its current look. The entry must
   /// have at least one page in both textList and textToDisplay.
   /// </summary>
   private void PopulateTwinRiddle()
   {   
      if( this.twinRiddleSawAll )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.allGraphic;
               menuObject.textList[0] = this.twinRiddleReferences.textAll;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;  
            }
         }
      }
      else if( this.twinRiddleSawNorth && !this.twinRiddleSawSouth )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.northGraphic;
               menuObject.textList[0] = this.twinRiddleReferences.textNorth;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;  
            }
         }
      }
      else if( !this.twinRiddleSawNorth && this.twinRiddleSawSouth )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.southGraphic;
               menuObject.textList[0] = this.twinRiddleReferences.textSouth;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;  
            }
         }
      }
   }
   
   
      
   
   /// <summary>
   /// Switches the twin riddle entry to one variant and records its flag. The all variant also
   /// clears the entry's seen flag, so the entry drops out of the menu until it is marked seen
   /// again.
   /// </summary>
   public void SetTwinRiddle( string type )
   {
      if( type == "south" )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.southGraphic;
               menuObject.textList[0] = this.twinRiddleReferences.textSouth;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;  
               this.twinRiddleSawSouth = true;
            }
         }
      }
      
      if( type == "north" )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.northGraphic;
               menuObject.textList[0] = this.twinRiddleReferences.textNorth;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;
               this.twinRiddleSawNorth = true;
            }
         }
      }
      
      if( type == "all" )
      {
         foreach( MenuObject menuObject in this.menuObjectList )
         {
            if( menuObject.name == "The Twin Riddles" )
            {
               menuObject.hasBeenSeen = false;
               menuObject.gameObject.renderer.material = this.twinRiddleReferences.allGraphic;

               menuObject.textList[0] = this.twinRiddleReferences.textAll;
               menuObject.textToDisplay[0] = menuObject.textList[0].text;

               this.twinRiddleSawAll = true;
            }
         }
      }   
   }
}
