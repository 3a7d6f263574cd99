/*
 * Collects every log message Unity reports during play and shows them to testers in an IMGUI
 * window. Messages arrive through Application.logMessageReceived and go into a list that can be
 * capped. The window filters them by type, colours them, and can copy the visible lines to the
 * clipboard or clear the list. It can be set to open itself on the next error or warning. The
 * object survives scene loads, and CheckCreate builds one on demand with the window hidden and a
 * cap of 100 lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class EgoLogOutput : BaseObject {
	public class LogLine {
		public string content;
		public LogType logType;
		public string stackTrace;
	}

	public static EgoLogOutput instance;

	public bool logOnGUI = false;

	/// <summary>
	/// Zero means the list has no cap.
	/// </summary>
	public int maxLine = 0;

	private List<LogLine> mLines = new List<LogLine>();

	/// <summary>
	/// When one of these is on, an incoming message of that type opens and expands the window.
	/// </summary>
	private bool warnOpenToggle = false;
	private bool errorOpenToggle = false;

	private Vector2 scrollPos = Vector2.zero;

	private bool allToggle = true;
	private bool errorToggle = true;
	private bool warnToggle = true;
	private bool logToggle = true;

	private bool expandToggle = true;

	/// <summary>
	/// Holds the lines that passed the filters in the last drawn frame, so Copy takes only what is
	/// visible.
	/// </summary>
	List<LogLine> cacheLine = new List<LogLine>();

	protected override void OnAwake ()
	{
		base.OnAwake ();
		instance = this;
		DontDestroyOnLoad (this);
		Application.logMessageReceived += HandleLog;
	}

	public static void CheckCreate(){
		if(instance == null){
			GameObject gl = new GameObject("LogOnGUI");
			EgoLogOutput output = gl.AddComponent<EgoLogOutput>();
			output.logOnGUI = false;
			output.maxLine = 100;
		}
	}

	void HandleLog(string logString, string stackTrace, LogType type){
		if(!Application.isPlaying){
			return;
		}
		// The check runs before the add, so the list settles one above the cap: with 100, the
		// 102nd message drops the oldest and the count stays at 101.
		if(maxLine != 0 && mLines.Count > maxLine){
			mLines.RemoveAt(0);
		}
		LogLine ll = new LogLine();
		ll.content = logString;
		ll.stackTrace = stackTrace;
		ll.logType = type;
		mLines.Add(ll);
		if(errorOpenToggle && (type == LogType.Error || type == LogType.Exception)){
			logOnGUI = true;
			expandToggle = true;
		}else if(warnOpenToggle && type == LogType.Warning){
			logOnGUI = true;
			expandToggle = true;
		}
	}
	
	void OnGUI(){
		if(logOnGUI){
			// Collapsed, the window is a 100x50 box; expanded, it takes a third of the screen
			// width and nearly the full height.
			float width = expandToggle ? Screen.width / 3f : 100;
			float height = expandToggle ? Screen.height - 50 : 50;
			GUILayout.Window(1, new Rect(5, 20, width, height), WindowHandle, "Logger");
		}
	}

	void WindowHandle(int windowId){
		GUILayout.BeginHorizontal();
		expandToggle = GUILayout.Toggle(expandToggle, "Expand");
		GUILayout.EndHorizontal();

		if(expandToggle){

			GUILayout.BeginHorizontal();
			errorOpenToggle = GUILayout.Toggle(errorOpenToggle, "OpenWhenError");
			warnOpenToggle = GUILayout.Toggle(warnOpenToggle, "OpenWhenWarning");
			GUILayout.EndHorizontal();

			scrollPos = GUILayout.BeginScrollView(scrollPos);
			// The Vertical input axis scrolls the list as well as dragging does.
			float vertical = Input.GetAxis("Vertical");
			if(vertical != 0){
				scrollPos.y += vertical;
			}
			GUI.color = Color.white;

			GUILayout.BeginHorizontal();
			allToggle = GUILayout.Toggle(allToggle, "All");
			// The type toggles are greyed out while All is on, because All overrides them in the
			// filter below.
			GUI.enabled = !allToggle;
			logToggle = GUILayout.Toggle(logToggle, "Log");
			errorToggle = GUILayout.Toggle(errorToggle, "Error");
			warnToggle = GUILayout.Toggle(warnToggle, "Warning");
			GUI.enabled = true;
			GUILayout.EndHorizontal();

			GUILayout.Space(10);

			cacheLine.Clear();

			bool enable = true;
			Color color = Color.red;
			bool addStack = false;
			for(int i = 0, max = mLines.Count; i < max; i++){
				LogLine lLine = mLines[i];
				enable = true;
				addStack = false;
				color = Color.red;
				// Errors and warnings get their stack trace appended. Any type not listed here,
				// such as Assert, keeps the defaults: it is shown in red without a trace.
				switch(lLine.logType){
					case LogType.Error:
					case LogType.Exception:
						enable = (allToggle || errorToggle);
						color = Color.red;
						addStack = true;
						break;
					case LogType.Log:
						enable = (allToggle || logToggle);
						color = Color.white;
						break;
					case LogType.Warning:
						enable = (allToggle || warnToggle);
						color = Color.yellow;
						addStack = true;
						break;
				}
				if(enable){
					cacheLine.Add(lLine);
					GUI.color = color;
					string text = lLine.content;
					if(addStack){
						text = text + "\n" + lLine.stackTrace;
					}
					GUILayout.Label(text);
				}
			}
			GUI.color = Color.white;
			GUILayout.BeginHorizontal();
			if(GUILayout.Button("Close")){
				logOnGUI = false;
			}
			if(GUILayout.Button("Copy")){
				CopyLines(cacheLine);
			}
			if(GUILayout.Button("Clear")){
				// Only the stored lines are emptied here; cacheLine is rebuilt on the next draw.
				mLines.Clear();
			}
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
		}
	}

	void CopyLines(List<LogLine> lines){
		int max = lines.Count;
		List<string> texts = new List<string>();
		for(int i = 0; i < max; i++){
			LogLine ll = lines[i];
			texts.Add(ll.content);
			// Joined with newlines, the "\n" prefix leaves a blank line between a message and its
			// stack trace.
			if(ll.logType == LogType.Error || ll.logType == LogType.Exception || ll.logType == LogType.Warning){
				texts.Add("\n" + ll.stackTrace);
			}
		}
		EgoTool.CopyToClipboard(string.Join("\n", texts.ToArray()));
	}
}
