/*
 * Records play-session statistics in the editor only: deaths per room, total play time, time clean
 * or at each dirt level, stealth versus running time, and the order of scenes visited. The object
 * survives scene loads; the StartClean/StartDirty and StartStealth/StartRun handlers close any
 * open span in their group and open a new one, with -1 marking a closed span. Totals persist in
 * GeneratedLog.data through Save and Load, and GenerateLog flushes open spans and writes a
 * readable report to GeneratedLog.txt, on quit or via an inspector flag. In a build, Start
 * destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System;
using System.Reflection;

public class GameLogger : MonoBehaviour {
    /// <summary>
    /// Replaced with a new instance by Load and by the "OPENING" reset, so a reference held
    /// elsewhere stops reflecting the live data.
    /// </summary>
    public LoggerData loggerData;

	/// <summary>
	/// These inspector flags act as one-shot buttons: Update runs the matching action once and
	/// clears the flag.
	/// </summary>
	public bool shareFace = false;
	public bool shareTwitter = false;

    public bool saveLog = false;
    public bool loadLog = false;

    public bool generateLog = false;

    [Serializable]
    public class LoggerData : ISerializable
    {
        public List<DeathLog> deathLogList;
        public GameTime gameTime;
        public List<string> mapPath;
        /// <summary>
        /// Leaves deathLogList and mapPath null, so callers create the lists themselves; every span
        /// start is -1 (closed) and the session start is 0.
        /// </summary>
        public LoggerData()
        {
            this.gameTime = new GameTime();
            this.gameTime.currCleanStartTime = -1;
            this.gameTime.curr25StartTime = -1;
            this.gameTime.curr50StartTime = -1;
            this.gameTime.curr75StartTime = -1;
            this.gameTime.curr100StartTime = -1;
            this.gameTime.currRunStartTime = -1;
            this.gameTime.currStealthStartTime = -1;
            this.gameTime.currSessionStartTime = 0;
        }
        /// <summary>
        /// The ISerializable members serve formatter-based serialization; Save and Load below write
        /// the same data by hand with BinaryWriter and BinaryReader instead.
        /// </summary>
        public LoggerData(SerializationInfo info, StreamingContext ctxt)
        {
            this.deathLogList = (List<DeathLog>)info.GetValue("deathLogList", typeof(List<DeathLog>));
            this.gameTime = (GameTime)info.GetValue("gameTime", typeof(GameTime));
            this.mapPath = (List<string>)info.GetValue("mapPath", typeof(List<string>));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("deathLogList", deathLogList);
            info.AddValue("gameTime", gameTime);
            info.AddValue("mapPath", mapPath);
        }
    }
    [Serializable]
    public class DeathLog : ISerializable
    {
        public string room;
        public int numOfDeaths;
        /// <summary>
        /// The count starts at 1 because an entry is created at the first death in that room.
        /// </summary>
        public DeathLog(string name)
        {
            this.room = name;
            this.numOfDeaths = 1;
        }
        public DeathLog(SerializationInfo info, StreamingContext ctxt)
        {
            this.room = (string)info.GetValue("room", typeof(string));
            this.numOfDeaths = (int)info.GetValue("numOfDeaths", typeof(int));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("room", this.room);
            info.AddValue("numOfDeaths", this.numOfDeaths);
        }
    }
    [Serializable]
    public class GameTime : ISerializable
    {
        /// <summary>
        /// Time.time at which the current stretch of play time not yet added to gameTotalTime
        /// began.
        /// </summary>
        public double currSessionStartTime;

        public double gameTotalTime, prevGameTotalTime;

        /// <summary>
        /// Each curr*StartTime holds the Time.time at which its span opened, or -1 while closed;
        /// the matching total accumulates the spans once they are closed.
        /// </summary>
        public double currCleanStartTime = -1;
        public double cleanTime, dirty25Time, prevDirty25Time, dirty50Time, prevDirty50Time, dirty75Time, prevDirty75Time, dirty100Time, prevDirty100Time;
        public double curr25StartTime = -1;
        public double curr50StartTime = -1;
        public double curr75StartTime = -1;
        public double curr100StartTime = -1;

        public double currStealthStartTime = -1;
        public double currRunStartTime = -1;

        public double stealthTime, prevStealthTime, runTime, prevRunTime;
        public GameTime()
        {
            
        }
        /// <summary>
        /// Only the eight totals are restored; the start times keep their initializers of -1 and
        /// currSessionStartTime stays 0.
        /// </summary>
        public GameTime(SerializationInfo info, StreamingContext ctxt)
        {
            this.gameTotalTime = (double)info.GetValue("gameTotalTime", typeof(double));
            this.cleanTime = (double)info.GetValue("cleanTime", typeof(double));
            this.dirty25Time = (double)info.GetValue("dirty25Time", typeof(double));
            this.dirty50Time = (double)info.GetValue("dirty50Time", typeof(double));
            this.dirty75Time = (double)info.GetValue("dirty75Time", typeof(double));
            this.dirty100Time = (double)info.GetValue("dirty100Time", typeof(double));
            this.stealthTime = (double)info.GetValue("stealthTime", typeof(double));
            this.runTime = (double)info.GetValue("runTime", typeof(double));
        }
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("gameTotalTime", this.gameTotalTime);
            info.AddValue("cleanTime", this.cleanTime);
            info.AddValue("dirty25Time", this.dirty25Time);
            info.AddValue("dirty50Time", this.dirty50Time);
            info.AddValue("dirty75Time", this.dirty75Time);
            info.AddValue("dirty100Time", this.dirty100Time);
            info.AddValue("stealthTime", this.stealthTime);
            info.AddValue("runTime", this.runTime);
        }
        /// <summary>
        /// Each Get* returns its total clamped at zero, so a zero or negative total reads as 0.
        /// </summary>
        public double GetCleanTime()
        {
            if (cleanTime > 0)
            {
                return cleanTime;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Sums the four dirt-level totals after clamping each at zero; for instance 10, 5, 0 and 0
        /// seconds give 15.
        /// </summary>
        public double GetDirtyTime()
        {
            double result = 0, dirty25TimeAux = 0, dirty50TimeAux = 0, dirty75TimeAux = 0, dirty100TimeAux = 0;

            if (dirty25Time > 0)
            {
                dirty25TimeAux = dirty25Time;
            }

            if (dirty50Time > 0)
            {
                dirty50TimeAux = dirty50Time;
            }

            if (dirty75Time > 0)
            {
                dirty75TimeAux = dirty75Time;
            }

            if (dirty100Time > 0)
            {
                dirty100TimeAux = dirty100Time;
            }
            
            result += dirty25TimeAux + dirty50TimeAux + dirty75TimeAux + dirty100TimeAux;

            return result;
        }
        public double GetDirty25Time()
        {
            if (dirty25Time > 0)
            {
                return dirty25Time;
            }
            else
            {
                return 0;
            }
        }
        public double GetDirty50Time()
        {
            if (dirty50Time > 0)
            {
                return dirty50Time;
            }
            else
            {
                return 0;
            }
        }
        public double GetDirty75Time()
        {
            if (dirty75Time > 0)
            {
                return dirty75Time;
            }
            else
            {
                return 0;
            }
        }
        public double GetDirty100Time()
        {
            if (dirty100Time > 0)
            {
                return dirty100Time;
            }
            else
            {
                return 0;
            }
        }
        public double GetStealthTime()
        {
            if (stealthTime > 0)
            {
                return stealthTime;
            }
            else
            {
                return 0;
            }
        }
        public double GetRunTime()
        {
            if (runTime > 0)
            {
                return runTime;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Open spans are discarded rather than added to their totals, and the session clock
        /// restarts at the current time.
        /// </summary>
        public void StartTimes()
        {
            this.curr100StartTime = -1;
            this.curr25StartTime = -1;
            this.curr50StartTime = -1;
            this.curr75StartTime = -1;
            this.currCleanStartTime = -1;
            this.currRunStartTime = -1;
            this.currStealthStartTime = -1;
            this.currSessionStartTime = Time.time;
        }
        /// <summary>
        /// Adds the time since currSessionStartTime and moves the start to now, so two calls in a
        /// row add nothing the second time; a session started at 100 with Time.time 160 adds 60.
        /// </summary>
        public void ActualizateGameTotalTime()
        {
            this.gameTotalTime += (Time.time - currSessionStartTime);
            this.currSessionStartTime = Time.time;
        }
        /// <summary>
        /// Adds each open dirt span's elapsed time to its total, then closes all five;
        /// curr25StartTime 30 with Time.time 42 adds 12 to dirty25Time. Because the Start* handlers
        /// close the group before opening one span, at most one of these is open at once.
        /// </summary>
        public void ActualizateDirtyTimes()
        {
            if (currCleanStartTime != -1)
            {
                cleanTime += (Time.time - currCleanStartTime);
            }
            if (curr25StartTime != -1)
            {
                dirty25Time += (Time.time - curr25StartTime);
            }
            if (curr50StartTime != -1)
            {
                dirty50Time += (Time.time - curr50StartTime);
            }
            if (curr75StartTime != -1)
            {
                dirty75Time += (Time.time - curr75StartTime);
            }
            if (curr100StartTime != -1)
            {
                dirty100Time += (Time.time - curr100StartTime);
            }
            this.currCleanStartTime = -1;
            this.curr25StartTime = -1;
            this.curr50StartTime = -1;
            this.curr75StartTime = -1;
            this.curr100StartTime = -1;
            
        }
        /// <summary>
        /// Flushes and closes the stealth and run spans, the second span group, in the same way.
        /// </summary>
        public void ActualizateStealthTimes()
        {
            if (currStealthStartTime != -1)
            {
                stealthTime += (Time.time - currStealthStartTime);
            }
            if (currRunStartTime != -1)
            {
                runTime += (Time.time - currRunStartTime);
            }
            
            currRunStartTime = -1;
            currStealthStartTime = -1;
        }
    }
    /// <summary>
    /// Looks the serialized type name up in the currently executing assembly whatever assembly name
    /// the stream recorded, and returns null when either name is empty.
    /// </summary>
    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public VersionDeserializationBinder()
        {
        }
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                Type typeToDeserialize = null;
                assemblyName = Assembly.GetExecutingAssembly().FullName;
                
                // The following line of code returns the type. 
                typeToDeserialize = Type.GetType(String.Format("{0}, {1}",
                    typeName, assemblyName));
                return typeToDeserialize;
            }
            return null;
        }
    }
    /// <summary>
    /// Runs after each scene load. Entering "OPENING" deletes the saved data and starts a fresh
    /// record with empty lists and reset timers; entering "0_0" reruns Start, which reloads from
    /// disk. The reset happens before the append below, so the new scene always becomes the next
    /// mapPath entry.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if(Application.loadedLevelName == "OPENING")
        {
            File.Delete("GeneratedLog.data");
            this.loggerData = new LoggerData();
            this.loggerData.deathLogList = new List<DeathLog>();
            this.loggerData.mapPath = new List<string>();

            this.loggerData.gameTime.StartTimes();
        }
        if (Application.loadedLevelName == "0_0")
        {
            Start();
        }
        // Needs mapPath to be non-null: it is created by the "OPENING" reset or by Load when the
        // file stored a list.
        this.loggerData.mapPath.Add(Application.loadedLevelName);
    }
    /// <summary>
    /// Quitting the play session writes the report and saves the binary file.
    /// </summary>
    void OnApplicationQuit()
    {
        GenerateLog();
    }
    /// <summary>
    /// Outside the editor the logger destroys itself. In the editor it survives scene loads, starts
    /// a new death list and resets the timers, then LoadInfo replaces loggerData with the saved
    /// file if one exists, so saved totals win over the fresh values.
    /// </summary>
    void Start()
    {
        if (!Application.isEditor)
        {
            //Si es la build se cancela esta instancia del GameLogger
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);


            this.loggerData.deathLogList = new List<DeathLog>();

            this.loggerData.gameTime.StartTimes();
            
            this.LoadInfo();

            this.loggerData.gameTime.currSessionStartTime = Time.time;
        }
        
    }

    /// <summary>
    /// Each flag is cleared before its action runs, so one setting triggers the action only once,
    /// even if the action throws.
    /// </summary>
    void Update()
    {
        // The share flags open a prefilled share page in the browser.
        if(this.shareFace)
        {
            this.shareFace = false;
            Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=game.example");
        }
        if(this.shareTwitter)
        {
            this.shareTwitter = false;
            Application.OpenURL("http://twitter.com/share?url=http://game.example/&text=I just finished playing the demo of %23Qasir al-Wasat from @ExampleDev, check it out at ");
        }
        if(this.saveLog)
        {
            this.saveLog = false;
            this.SaveInfo();
        }
        if (this.loadLog)
        {
            this.loadLog = false;
            this.LoadInfo();
        }
        if(this.generateLog)
        {
            this.generateLog = false;
            this.GenerateLog();
        }
    }

    /// <summary>
    /// Every entry whose room matches is incremented, and a new entry with count 1 is added only
    /// when none matched; deaths in "A", "A", "B" give A=2 and B=1.
    /// </summary>
    void AddDeath(string room)
    {
        bool added = false;
        foreach (DeathLog deathLog in this.loggerData.deathLogList)
        {
            if (deathLog.room == room)
            {
                added = true;
                deathLog.numOfDeaths++;
            }
            
        }
        if (!added)
        {
            this.loggerData.deathLogList.Add(new DeathLog(room));
        }
    }

    /// <summary>
    /// Each dirt-level handler flushes and closes the open dirt span, then opens its own at the
    /// current time; going clean at 10 s and to 25% at 40 s adds 30 to cleanTime.
    /// </summary>
    void StartClean()
    {
        Debug.Log("StartClean");
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.currCleanStartTime = Time.time;
    }
    void StartDirty25()
    {
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.curr25StartTime = Time.time;
    }
    void StartDirty50()
    {
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.curr50StartTime = Time.time;
    }
    void StartDirty75()
    {
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.curr75StartTime = Time.time;
    }
    void StartDirty100()
    {
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.curr100StartTime = Time.time;
    }

    /// <summary>
    /// Stealth and run form a separate group flushed by ActualizateStealthTimes, so they run
    /// independently of the dirt spans.
    /// </summary>
    void StartStealth()
    {
        this.loggerData.gameTime.ActualizateStealthTimes();
        this.loggerData.gameTime.currStealthStartTime = Time.time;
    }
    void StartRun()
    {
        this.loggerData.gameTime.ActualizateStealthTimes();
        this.loggerData.gameTime.currRunStartTime = Time.time;
    }

    public void SaveInfo()
    {
        this.Save("GeneratedLog.data");
    }

    /// <summary>
    /// The session clock restarts after loading because the file holds only totals, not start
    /// times.
    /// </summary>
    public void LoadInfo()
    {
        //Load from disk
        this.Load("GeneratedLog.data");
        this.loggerData.gameTime.currSessionStartTime = Time.time;
    }
    /// <summary>
    /// Writes a fixed sequence that Load reads back in the same order: the death count, then each
    /// room name and count; a bool saying whether gameTime exists, then its eight totals; then the
    /// map count and scene names. Start times are not stored, so ActualizateLogs must run first for
    /// open spans to be included. Null names are written as empty strings, and FileMode.Create
    /// overwrites any existing file.
    /// </summary>
    void Save(string saveName)
    {
        LoggerData dataToSave = this.loggerData;

        Stream stream = new FileStream(saveName, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(stream);

        if (dataToSave.deathLogList != null)
        {
            writer.Write(dataToSave.deathLogList.Count);
            foreach (DeathLog deathLog in dataToSave.deathLogList)
            {
                writer.Write(deathLog.room ?? string.Empty);
                writer.Write(deathLog.numOfDeaths);
            }
        }
        else
        {
            // -1 marks a null list, apart from an empty list, which writes 0.
            writer.Write(-1);
        }

        GameTime gameTime = dataToSave.gameTime;
        writer.Write(gameTime != null);
        if (gameTime != null)
        {
            writer.Write(gameTime.gameTotalTime);
            writer.Write(gameTime.cleanTime);
            writer.Write(gameTime.dirty25Time);
            writer.Write(gameTime.dirty50Time);
            writer.Write(gameTime.dirty75Time);
            writer.Write(gameTime.dirty100Time);
            writer.Write(gameTime.stealthTime);
            writer.Write(gameTime.runTime);
        }

        if (dataToSave.mapPath != null)
        {
            writer.Write(dataToSave.mapPath.Count);
            foreach (string scene in dataToSave.mapPath)
            {
                writer.Write(scene ?? string.Empty);
            }
        }
        else
        {
            writer.Write(-1);
        }

        writer.Close();
    }

    /// <summary>
    /// A missing file leaves loggerData unchanged. Otherwise a fresh LoggerData is filled in the
    /// order Save wrote and replaces loggerData only once the whole file is read; a count of -1
    /// leaves that list null and a false flag leaves gameTime null.
    /// </summary>
    void Load(string saveName)
    {
        if (!File.Exists(saveName))
        {
            return;
        }
        LoggerData dataLoaded = new LoggerData();

        Stream stream = new FileStream(saveName, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);

        int deathCount = reader.ReadInt32();
        if (deathCount >= 0)
        {
            dataLoaded.deathLogList = new List<DeathLog>();
            for (int i = 0; i < deathCount; i++)
            {
                DeathLog deathLog = new DeathLog(reader.ReadString());
                deathLog.numOfDeaths = reader.ReadInt32();
                dataLoaded.deathLogList.Add(deathLog);
            }
        }

        if (reader.ReadBoolean())
        {
            // The new GameTime's start times come from its field initializers, all -1, so every
            // span is closed after loading.
            GameTime gameTime = new GameTime();
            gameTime.gameTotalTime = reader.ReadDouble();
            gameTime.cleanTime = reader.ReadDouble();
            gameTime.dirty25Time = reader.ReadDouble();
            gameTime.dirty50Time = reader.ReadDouble();
            gameTime.dirty75Time = reader.ReadDouble();
            gameTime.dirty100Time = reader.ReadDouble();
            gameTime.stealthTime = reader.ReadDouble();
            gameTime.runTime = reader.ReadDouble();
            dataLoaded.gameTime = gameTime;
        }
        else
        {
            dataLoaded.gameTime = null;
        }

        int mapCount = reader.ReadInt32();
        if (mapCount >= 0)
        {
            dataLoaded.mapPath = new List<string>();
            for (int i = 0; i < mapCount; i++)
            {
                dataLoaded.mapPath.Add(reader.ReadString());
            }
        }

        reader.Close();

        loggerData = dataLoaded;
    }

    /// <summary>
    /// Flushes play time and both span groups into the totals while keeping open spans running: it
    /// records which start times were set, flushes (which closes them), then reopens each
    /// previously open span at Time.time. A run open since 50 with Time.time 80 adds 30 to runTime
    /// and restarts the run span at 80.
    /// </summary>
    public void ActualizateLogs()
    {
        GameTime gameTime = this.loggerData.gameTime;
        double clean = gameTime.currCleanStartTime, dirty25 = gameTime.curr25StartTime, dirty50 = gameTime.curr50StartTime, dirty75 = gameTime.curr75StartTime;
        double dirty100 = gameTime.curr100StartTime, stealth = gameTime.currStealthStartTime, run = gameTime.currRunStartTime;
        this.loggerData.gameTime.ActualizateGameTotalTime();
        this.loggerData.gameTime.ActualizateDirtyTimes();
        this.loggerData.gameTime.ActualizateStealthTimes();
        //The periods going on when the log is made go on being counted from now
        gameTime.currCleanStartTime = (clean == -1) ? -1 : Time.time;
        gameTime.curr25StartTime = (dirty25 == -1) ? -1 : Time.time;
        gameTime.curr50StartTime = (dirty50 == -1) ? -1 : Time.time;
        gameTime.curr75StartTime = (dirty75 == -1) ? -1 : Time.time;
        gameTime.curr100StartTime = (dirty100 == -1) ? -1 : Time.time;
        gameTime.currStealthStartTime = (stealth == -1) ? -1 : Time.time;
        gameTime.currRunStartTime = (run == -1) ? -1 : Time.time;
    }
    /// <summary>
    /// The report is written first so that its ActualizateLogs call has flushed the totals before
    /// SaveInfo stores them.
    /// </summary>
    public void GenerateLog()
    {
        this.GenerateLog("GeneratedLog.txt");
        this.SaveInfo();
    }
    /// <summary>
    /// Overwrites logName with the current date and time, play time, stealth and run split, clean
    /// and dirt split, total deaths, kills and the scene path.
    /// </summary>
    public void GenerateLog(string logName)
    {
        this.ActualizateLogs();
        
        using (StreamWriter logFile =
    new StreamWriter(logName))
        {
            logFile.WriteLine(System.DateTime.Now.ToString());
            logFile.WriteLine("--------------------------------");

            double stealthTime = (this.loggerData.gameTime.GetStealthTime()), runTime = (this.loggerData.gameTime.GetRunTime()), timesAdded = (stealthTime + runTime);

            // Stealth and run share their combined total: 30 s stealth and 10 s run print 75.00%
            // and 25.00%; with no time in either, both print 0.
            double stealthTimePercent = (timesAdded > 0) ? stealthTime / timesAdded * 100 : 0, runTimePercent = (timesAdded > 0) ? runTime / timesAdded * 100 : 0;

            TimeSpan time = TimeSpan.FromSeconds(this.loggerData.gameTime.gameTotalTime);
            // Built from the TimeSpan's hour, minute and second parts; 3725 seconds prints
            // 01h:02m:05s.
            string playTime = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", time.Hours, time.Minutes, time.Seconds);
            logFile.WriteLine("Play Time: " + playTime);
            logFile.WriteLine("Stealth: " + stealthTimePercent.ToString("N2") + "%");
            logFile.WriteLine("Run: " + runTimePercent.ToString("N2") + "%");



            double dirtyTime = this.loggerData.gameTime.GetDirtyTime(), cleanTime = this.loggerData.gameTime.GetCleanTime(), dirtyPlusCleanTime = this.loggerData.gameTime.GetCleanTime() + dirtyTime;

            // Clean, dirty and each dirt level all divide by clean plus all dirt time: clean 60,
            // 25% 20 and 50% 20 give 60.00 clean, 40.00 dirty, 20.00 and 20.00. A level with
            // positive time makes that denominator positive, so the > 0 checks below also avoid
            // dividing by zero.
            double cleanTimePercent = (dirtyPlusCleanTime > 0) ? cleanTime / dirtyPlusCleanTime * 100 : 0, dirtyTimePercent = (dirtyPlusCleanTime > 0) ? dirtyTime / dirtyPlusCleanTime * 100 : 0;
            double dirty25TimePercent, dirty50TimePercent, dirty75TimePercent, dirty100TimePercent;
            if (this.loggerData.gameTime.GetDirty25Time() > 0)
            {
                dirty25TimePercent = this.loggerData.gameTime.GetDirty25Time() / dirtyPlusCleanTime * 100;
            }
            else
            {
                dirty25TimePercent = 0;
            }
            if (this.loggerData.gameTime.GetDirty50Time() > 0)
            {
                dirty50TimePercent = this.loggerData.gameTime.GetDirty50Time() / dirtyPlusCleanTime * 100;
            }
            else
            {
                dirty50TimePercent = 0;
            }
            if (this.loggerData.gameTime.GetDirty75Time() > 0)
            {
                dirty75TimePercent = this.loggerData.gameTime.GetDirty75Time() / dirtyPlusCleanTime * 100;
            }
            else
            {
                dirty75TimePercent = 0;
            }
            if(this.loggerData.gameTime.GetDirty100Time() > 0)
            {
                dirty100TimePercent = this.loggerData.gameTime.GetDirty100Time() / dirtyPlusCleanTime * 100;
            }
            else
            {
                dirty100TimePercent = 0;
            }

            logFile.WriteLine("Clean: " + cleanTimePercent.ToString("N2") + "%");
            logFile.WriteLine("Dirty: " + dirtyTimePercent.ToString("N2") + "%");
            logFile.WriteLine("25%: " + dirty25TimePercent.ToString("N2") + "%");
            logFile.WriteLine("50%: " + dirty50TimePercent.ToString("N2") + "%");
            logFile.WriteLine("75%: " + dirty75TimePercent.ToString("N2") + "%");
            logFile.WriteLine("100%: " + dirty100TimePercent.ToString("N2") + "%");

            int deathSum = 0;
            foreach (DeathLog deathLog in this.loggerData.deathLogList)
            {
                deathSum += deathLog.numOfDeaths;
            }

            logFile.WriteLine("Death: " + deathSum);

            // Kills come from the live scene rather than the saved data: every human not marked
            // alive across the rooms of the GameManager2 on "OverLord", which must exist when the
            // report is written.
            int assassinatesSum = 0;
            foreach (GameManager2.Room room in GameObject.Find("OverLord").GetComponent<GameManager2>().roomList)
            {
                foreach(GameManager2.Room.Human human in room.humans)
                {
                    if (!human.alive)
                    {
                        assassinatesSum++;
                    }
                }
            }
            logFile.WriteLine("Assassinates: " + assassinatesSum);
            logFile.WriteLine("<<---MAP--->>");
            foreach (string scene in this.loggerData.mapPath)
            {
                logFile.WriteLine(scene);
            }
        }
    }
}
