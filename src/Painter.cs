/*
 * Lets the player paint on a set of page textures with a brush or an eraser, keeping one texture
 * per visible page tab, and writes them all to PNG files when the panel closes. Press and drag
 * events from the base class are mapped to image coordinates. Eraser strokes paint each segment at
 * once, while brush points go through a small queue that is drawn and applied in batches. Each
 * page texture is created on first use from its saved file or from baseTex, then point-scaled to
 * screen size. The current tool, selected page, last point and size interpolation are shared by
 * all input handlers, which do nothing unless the notebook window is current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Painter : EgoDragInput
{
    public enum Tool
    {
        brush,
        eraser
    }

    public Texture2D baseTex;
    public float brushMaxSize = 2.3f;
    public float brushMinSize = 2f;
    public float brushSizeSpeed = 1f;
    public float hardness = 2f;
    public UISprite eraserText;
    public float eraseSize = 5f;
    public UIToggle penBtn;
    public Color brushColor = Color.white;
    public Color earseColor = Color.white;
    public GameObject eraserObj;
    public float smooth = 3f;
    
    public UIToggle[] pageToggles;
    public UITable pageTabGrid;

    public float zoom = 1f;

	/// <summary>
	/// The pen toggle on selects the brush and hides the eraser marker; any other state selects the
	/// eraser, whose marker is then shown only while pressing.
	/// </summary>
	public void ToolChanged()
    {
        if (penBtn.value)
        {
            curTool = Tool.brush;
            ShowEraser(false);
        }
        else
            curTool = Tool.eraser;
    }

    /// <summary>
    /// Reads UIToggle.current, so it only works from inside a toggle callback. Tabs being switched
    /// off are ignored, so in a group only the newly selected tab acts.
    /// </summary>
    public void PageChanged()
    {
        if (UIToggle.current.value)
        {
            var index = Array.IndexOf(pageToggles, UIToggle.current);
            if (index != -1)
            {
                selectIndex = index;
                CheckCreateText(index);   
            }

            if (paintText == null)
            {
                paintText = GetComponent<UITexture>();
            }

            paintText.mainTexture = CurrentText;
        }
    }

    /// <summary>
    /// 点击按钮清空绘制
    /// </summary>
    public void ClickCleanDraw()
    {
        // The page is cleared only if the alert confirms, through the CleanDraw callback.
        AlertWindow.Show(DialogId.paint_Clean_Alert, CleanDraw);
    }

    private void CleanDraw()
    {
        if (CurrentText == null)
        {
            return;
        }
        // Reloads the base image into the existing texture. Nothing is written to disk here; the
        // cleared page is saved on Closing.
        var datas = baseTex.EncodeToPNG();
        ResetText(CurrentText, datas);
    }

	protected override void OnAwake ()
    {
        base.OnAwake();
        ShowEraser(false);
        
		var texBytes = baseTex.EncodeToPNG();
        // Tabs past the supported count are hidden and the grid is laid out again. totalTexts is
        // sized to that count, so page indexes must stay below it.
        var toShowCount = Config.SupportDrawTabCount;
        var total = pageToggles.Length;
        for(int i = toShowCount; i < total; i++)
        {
            pageToggles[i].gameObject.SetActive(false);
        }
        pageTabGrid.Reposition();
        
        totalTexts = new Texture2D[toShowCount];
        // Only the first page is built now; the others are built when their tab is first selected.
        CheckCreateText(0);
        
        UpdateSize();
	}

    /// <summary>
    /// Scales the sizes in place, so it must run once; a second call would scale them again.
    /// </summary>
    void UpdateSize()
    {
        // Example: screen height 720 with zoom 1 gives a ratio of 0.667, so brushMaxSize 2.3
        // becomes about 1.53.
        brushMaxSize *= FixRatio;
        brushMinSize *= FixRatio;
        brushSizeSpeed *= FixRatio;
        eraseSize *= FixRatio;
    }

    private void CheckCreateText(int index)
    {
        // An existing texture is kept, so unsaved strokes survive switching tabs.
        if (totalTexts[index] == null)
        {
            byte[] datas = null;
            var savePath = GetSavePath(index);
            // A saved file is used only when saving is supported; otherwise every page starts from
            // baseTex.
            if (Config.SupportPaintSave && FileControll.FileExist(savePath))
            {
                //如果存在记录的图片，则加载进来
                datas = FileControll.ReadFile(savePath);
            }
            else
            {
                datas = baseTex.EncodeToPNG();
            }
            totalTexts[index] = CreateText(datas);
        }
        
    }

    /// <summary>
    /// 显示时
    /// </summary>
	public void Showing()
	{
        // Selects the pen toggle each time the panel is shown.
        penBtn.value = true;
	}


    /// <summary>
    /// 关闭时
    /// </summary>
	public void Closing()
	{
	    ShowEraser(false);
		SaveTextures ();
	}

    
    /// <summary>
    /// 保存绘制的图片
    /// </summary>
	void SaveTextures()
    {
        if (!Config.SupportPaintSave)
        {
            return;
        }
        Debug.Log("保存绘制内容！");
        // Slots never opened are null and SaveText skips them.
        for (int i = 0; i < totalTexts.Length; i++)
        {
            SaveText(i);
        }
    }

    /// <summary>
    /// 保存绘制的图片
    /// </summary>
    void SaveText(int index)
    {
        if (!Config.SupportPaintSave)
        {
            return;
        }
        var path = GetSavePath(index);
        var text = GetText(index);
        if (text == null)
        {
            return;
        }
        var datas = text.EncodeToPNG();
        // Write failures are ignored: the drawing stays in memory and the file keeps its old
        // content, or none.
        try
        {
            FileControll.WriteFile(path, datas);
        }
        catch (Exception)
        {
        }
    }

    private string GetSavePath(int index)
    {
        // Creates the folder as a side effect, even when the path is only read. Index 2 gives
        // persistentDataPath/painter/paint_2.png.
        var dir = Application.persistentDataPath + "/painter";
        if (!FileControll.FolderExist(dir))
        {
            FileControll.CreateFolder(dir);
        }

        return dir + "/paint_" + index + ".png";
    }

	Texture2D CreateText(byte[] datas)
	{
        var texW = baseTex.width;
        var texH = baseTex.height;
		// Same size and format as baseTex, without mipmaps.
		var tex = new Texture2D (texW, texH, baseTex.format, false);
	    tex.anisoLevel = 0;

        ResetText(tex, datas);

		return tex;
	}

    void ResetText(Texture2D text, byte[] datas)
    {
        // LoadImage takes on the image's own size, then the point scale makes every page
        // screen-sized, whatever baseTex measures.
        text.LoadImage(datas);
        TextureScale.Point(text, Screen.width, Screen.height);
    }

    Texture2D GetText(int i)
    {
        // Out-of-range indexes give null, so drawing, clearing and saving skip them silently.
        if (i < 0)
        {
            return null;
        }
        if (i > totalTexts.Length - 1)
        {
            return null;
        }
        return totalTexts[i];
    }

    float FixRatio
    {
        get
        {
            // Ratio of the screen height to a 1080-pixel reference, then multiplied by zoom.
            var h = (float)Screen.height;

            var fixratio = h / 1080f;
            fixratio *= zoom;
            return fixratio;
        }
    }

    //获得当前显示的纹理
	Texture2D CurrentText
	{
		get { return GetText(selectIndex);}
	}

	Vector3 oldPos;
	Tool curTool = Tool.brush;
	float lerpValue;
    Texture2D[] totalTexts;
    int selectIndex;

    UITexture paintText;


    bool PainterControlEnable
    {
        get
        {
            if (GUIControl.currentWindow != ScreenName.Notebook)
            {
                return  false;
            }
            return true;
        }
    }
	protected override void OnPress (bool isPressed)
    {
        base.OnPress(isPressed);
        if (!PainterControlEnable)
        {
            return;
        }
		if (isPressed) {
			// Draws a segment from p to a point 0.01 to its right, so a tap leaves a mark. For the
			// brush, the press point also starts the queued path.
			var fingerPos = UICamera.lastEventPosition;
			
			var p = (Vector2)ExchangeImgPos (fingerPos);//convert the finger position to image position
            var p2 = p;
            p2.x += 0.01f;
            oldPos = p;
			if(IsEraser)
            {
                Draw(p, p2);
                MoveEraser(fingerPos);
                ShowEraser(true);
            }
            else
            {
                Draw(p, p2);
                MoveBrush(fingerPos);
                PushPaths(oldPos);
            }
		} 
		else
		{
            // On release, any queued brush points are drawn and the queue is emptied.
            ShowEraser(false);
            if (IsBrush)
            {
                DrawCachePaths(true);
            }
		}
	}

	protected override void OnDragBeginHandle (Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle (fingerPos, startPos);
        if (!PainterControlEnable)
        {
            return;
        }
        oldPos = ExchangeImgPos(fingerPos);
	    // Restarts the size interpolation, so each drag begins at brushMaxSize and narrows toward
	    // brushMinSize.
	    lerpValue = 0;
        if (IsEraser)
        {
            MoveEraser(fingerPos);
            ShowEraser(true);
        }
        else
        {
            MoveBrush(fingerPos);
            PushPaths(oldPos);
        }
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);
        if (!PainterControlEnable)
        {
            return;
        }
        var p = ExchangeImgPos(fingerPos);
        if (IsEraser)
        {
            // The eraser paints straight from the last point and then moves it on; the brush only
            // queues the point.
            Draw(p, oldPos);
            oldPos = p;
            MoveEraser(fingerPos);
        }
        else
        {
            MoveBrush(fingerPos);
            PushPaths(p);
        }
	}

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
    }

    /// <summary>
    /// Pending brush points in image coordinates.
    /// </summary>
    List<Vector3> drawPaths = new List<Vector3>();
    private void PushPaths(Vector3 pos)
    {
        drawPaths.Add(pos);
        DrawCachePaths(false);
    }

    private void DrawCachePaths(bool clear)
    {
        DrawCachePaths(ref drawPaths, clear);
    }
    /// <summary>
    /// Copies the queue, then keeps only its last point unless clear is set, so the next batch
    /// starts where this one ended. When clear is false the list must not be empty. Example: queue
    /// [a,b] draws a–b and becomes [b]; pushing c gives [b,c], which draws b–c.
    /// </summary>
    void DrawCachePaths(ref List<Vector3> paths, bool clear)
    {
        var cachePaths = paths.ToArray();
        if (!clear)
        {
            var lastPos = paths[paths.Count - 1];
            paths.Clear();
            paths.Add(lastPos);   
        }
        else
        {
            paths.Clear();
        }
        DrawPaths(cachePaths);
    }

    /// <summary>
    /// 画一组有起始点和结束点的线
    /// </summary>
    /// <param name="paths"></param>
    private void DrawPaths(Vector3[] paths)
    {
        Vector3[] pathsToDraw;
        // Paths of more than two points are smoothed through EgoTool.ExchangeSmoothCurve when
        // smooth is at least 1.
        if (paths.Length > 2)
        {
            if (smooth >= 1)
            {
                pathsToDraw = EgoTool.ExchangeSmoothCurve(paths, this.smooth);
            }
            else
            {
                pathsToDraw = paths;
            }
        }
        else
        {
            pathsToDraw = paths;
        }

        // Segments are painted without applying, so the texture is uploaded once at the end.
        for (var i = 0; i < pathsToDraw.Length - 1; i++)
        {
            var fromPos = pathsToDraw[i];
            var toPos = pathsToDraw[i + 1];
            Draw(fromPos, toPos, false);
        }

        if (CurrentText != null)
        {
            //最后提交所有的更改，否则最后一步更改可能不会刷新
            CurrentText.Apply(false);
        }
    }

    private void Draw(Vector2 fromPos, Vector2 toPos)
    {
        Draw(fromPos, toPos, true);
    }
    private void Draw(Vector2 fromPos, Vector2 toPos, bool rightNow)
    {
        Draw(fromPos, toPos, rightNow, -1);
    }
    private void Draw(Vector2 fromPos, Vector2 toPos, bool rightNow, float brushSize)
    {
        if (CurrentText == null)
        {
            return;
        }
        var isBrush = IsBrush;
        var color = isBrush ? brushColor : earseColor;
        // -1 means the size is derived: lerpValue grows by brushSizeSpeed times deltaTime on every
        // call, and Mathf.Lerp clamps it, so the size settles at brushMinSize. With speed 1 and
        // deltaTime 0.016, that takes about 63 calls. Eraser strokes also advance lerpValue but
        // use eraseSize.
        if (brushSize == -1)
        {
            brushSize = Mathf.Lerp(brushMaxSize, brushMinSize, lerpValue);
            lerpValue += brushSizeSpeed * Time.deltaTime;
        }
        var size = isBrush ? brushSize : eraseSize;
        // The texture is uploaded only if PaintLine reports a change and an immediate update was
        // asked for.
        if (Drawing.PaintLine(fromPos, toPos, size, color, hardness, CurrentText) && rightNow)
        {
            CurrentText.Apply(false);
        }
    }

    private Vector3 ExchangeImgPos(Vector2 fingerPos)
    {
        if (CurrentText == null)
        {
            return fingerPos;
        }
        var size = CurrentText.height;
        // Flips y twice, so y stays the same when the texture is as tall as the screen. Example:
        // height 1080, y 300 gives 780 and then 300 again. Any height difference shifts y by that
        // amount.
        fingerPos.y = Screen.height - fingerPos.y;
        fingerPos.y = size - fingerPos.y;

        return fingerPos;
    }


    #region 橡皮

    void MoveEraser(Vector2 screenPos)
    {
        var worldPos = GetWorldPos(screenPos);
        var nguiPos = EgoTool.WorldToNGUIPosition(worldPos);
        // The Vector2 cast drops z, so the marker sits at z 0.
        var pos = (Vector2)nguiPos;
        eraserObj.transform.position = pos;
    }

    #endregion

    private void MoveBrush(Vector2 screenPos)
    {
    }

    bool IsBrush
    {
        get
        {
            return (curTool == Tool.brush);
        }
    }
    
    bool IsEraser
    {
        get
        {
            return (curTool == Tool.eraser);
        }
    }
    void ShowEraser (bool show)
	{
		eraserObj.SetActive (show);
	}
}
