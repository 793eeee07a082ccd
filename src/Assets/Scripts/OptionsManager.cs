/*
 * Persists player settings as XML in the file opt.data, relative to the working directory. Start
 * applies that file through LoadOptionsData when it exists. It falls back to Initialize's defaults
 * when the file is missing or Deserialize throws InvalidOperationException, which XmlSerializer
 * raises on malformed content. SaveOptionsData reads live values from Screen, QualitySettings, the
 * sibling managers, Menu's statics and the input controller into optData, then writes them.
 * LoadOptionsData needs Awake and Start to have set renderManager, translationManager and
 * inputController first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

public class OptionsManager : MonoBehaviour 
{
	[Serializable]
	public class SerResolution : ISerializable
	{
		public int width;
		public int height;
		
		public SerResolution(){}
		
		public SerResolution(SerializationInfo info, StreamingContext ctxt)
		{
			width = (int)info.GetValue( "width", typeof(int) );
			height = (int)info.GetValue( "height", typeof(int) );
			
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("width",width);
			info.AddValue("height",height);
		}
	}
	
	[Serializable]
	public class OptionsData : ISerializable
	{
		public SerResolution resolution;
		public bool fullscreen;
	   	public int qualityLevel;
		public int lightLevel;
		public float masterVolume;
		public TranslationManager.Languages language;
		public int textSpeed;
		public List<string> keyboardKeys;
		public List<string> gamepadKeys;
		
		public OptionsData(){}
		
		public OptionsData(SerializationInfo info, StreamingContext ctxt)
		{
			resolution = (SerResolution)info.GetValue( "resolution", typeof(SerResolution) );
			fullscreen = (bool)info.GetValue( "fullscreen", typeof(bool));
		   	qualityLevel = (int)info.GetValue( "qualityLevel", typeof(int) );
			lightLevel = (int)info.GetValue( "lightLevel", typeof(int) );
			masterVolume = (float)info.GetValue( "masterVolume", typeof(float) );
			language = (TranslationManager.Languages)(int)info.GetValue( "language", typeof(TranslationManager.Languages) );
			textSpeed = (int)info.GetValue( "textSpeed", typeof(int) );
			keyboardKeys = (List<string>)info.GetValue("keyboardKeys",typeof(List<string>));
			gamepadKeys = (List<string>)info.GetValue("gamepadKeys",typeof(List<string>));
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("resolution",resolution);
			info.AddValue("fullscreen",fullscreen);
			info.AddValue("qualityLevel",qualityLevel);
			info.AddValue("lightLevel",lightLevel);
			info.AddValue("masterVolume",masterVolume);
			info.AddValue("language",language);
			info.AddValue("textSpeed",textSpeed);
			info.AddValue("keyboardKeys",keyboardKeys);
			info.AddValue("gamepadKeys",gamepadKeys);
		}
	}
	
	/// <summary>
	/// Resolves every type name against the executing assembly, ignoring the assembly name stored
	/// in the data, so types written by another build still bind. Returns null when either name is
	/// empty, and Type.GetType also gives null for a name that does not resolve.
	/// </summary>
	public sealed class VersionDeserializationBinder : SerializationBinder 
	{ 
		public override Type BindToType( string assemblyName, string typeName )
		{ 
			if ( !string.IsNullOrEmpty( assemblyName ) && !string.IsNullOrEmpty( typeName ) ) 
			{ 
				Type typeToDeserialize = null;
				 
				assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName; 
				
				// The following line of code returns the type. 
				typeToDeserialize = Type.GetType( String.Format( "{0}, {1}", typeName, assemblyName ) );
				return typeToDeserialize; 
			}
			 
			return null; 
		} 
	}
	
	private RenderSettingsManager renderManager;
	private TranslationManager translationManager;
	private InputController inputController;
	
	public OptionsData optData;
	
	void Awake ()
	{
		renderManager = GetComponent<RenderSettingsManager>();
		translationManager = GetComponent<TranslationManager>();
	}

	// Use this for initialization
	void Start () 
	{	
		// Set before the load, because LoadOptionsData passes the saved keys to this controller.
		inputController = GameObject.Find("InputController").GetComponent<InputController>();
		if(File.Exists("opt.data"))
		{
			try
			{
				LoadOptionsData();
			}
			catch (InvalidOperationException)
			{
				Initialize();
			}
		}
		else
		{
			Initialize();	
		}
	}
	
	void Initialize ()
	{
		Resolution[] resolutions = Screen.resolutions;
		// Uses the last entry of Screen.resolutions in fullscreen, so the array must not be empty.
		// optData is left untouched.
		Screen.SetResolution ( resolutions[resolutions.Length-1].width, resolutions[resolutions.Length-1].height, true);
		QualitySettings.SetQualityLevel(0);
		Menu.masterVolume = 0.7f;
		Menu.textSpeed = 0; // 0-- lento , 1-- rapido , 2-- instantaneo;
	}
	

	void Save (string saveName)
	{
		// FileMode.Create overwrites any existing file.
		using (Stream stream = File.Open(saveName,FileMode.Create))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
			serializer.Serialize(stream,optData);
		}
	}
	
	void Load (string saveName)
	{
		OptionsData sData = new OptionsData();
		
		using (Stream stream = File.Open(saveName,FileMode.Open))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
			sData = (OptionsData)serializer.Deserialize(stream);
		}
		
		// Reached only after Deserialize succeeds, so a failed load keeps the previous optData.
		optData = sData;
	}
	
	public void LoadOptionsData()
	{
		print ("LoadingOptionsData");
		Load ("opt.data");
		Screen.SetResolution (optData.resolution.width, optData.resolution.height, optData.fullscreen);
		QualitySettings.SetQualityLevel(optData.qualityLevel);
		renderManager.M_ChangeLight(optData.lightLevel);
		Menu.masterVolume = optData.masterVolume;
		translationManager.currentLanguage = optData.language;
		Menu.textSpeed = optData.textSpeed;
		
		print ("Changing Controls");
		inputController.ChangeGameplayKeys(optData.keyboardKeys,optData.gamepadKeys);
		
		// Fired last, so listeners see the new language and the new bindings.
		EventManager.LanguageChangedEvent();
	}
	
	public void SaveOptionsData()
	{
		// optData and its resolution object must already exist; this fills them in rather than
		// creating them.
		optData.resolution.width = Screen.width;
		optData.resolution.height = Screen.height;
		optData.fullscreen = Screen.fullScreen;
		optData.qualityLevel = QualitySettings.GetQualityLevel();
		optData.lightLevel = renderManager.currDefinitionLvl;
		optData.masterVolume = Menu.masterVolume;
		optData.language = translationManager.currentLanguage;
		optData.textSpeed = Menu.textSpeed;
		// 1 gives the keyboard set and 2 the gamepad set, in the order ChangeGameplayKeys takes
		// them on load.
		optData.keyboardKeys = inputController.GetGameplayKeys(1);
		optData.gamepadKeys = inputController.GetGameplayKeys(2);
		
		Save ("opt.data");
	}
}
