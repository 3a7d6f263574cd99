/*
 * Dialog and notification entry points that here only log to the Unity console; no dialog is shown
 * and no notification is scheduled.
 */
using UnityEngine;
using System;

public static class AppUtil
{
	public static void ShowAlertDialog(string goName,string title, string message, string positiveLabel, string neutralLabel, string negativeLabel, string positiveHandle, string neutralHandle, string negativeHandle)
	{
		Debug.Log("showAlertDialog:" + message);
	}
	
	public static void ShowAlertDialog(string title, string message, string positiveLabel, string neutralLabel, string negativeLabel)
	{
		// Forwards with an empty target object name and empty handler names.
		ShowAlertDialog(string.Empty,title, message, positiveLabel, neutralLabel, negativeLabel, string.Empty, string.Empty, string.Empty);
	}
	
	public static void ShowDialog(string title, string message)
	{
		Debug.Log("【系统弹窗】:" + message);
	}
	
	public static void CloseDialog()
	{
		Debug.Log("【close弹窗】");
	}
	
	public static void PushNotification(string title, string message, int seconds) 
	{
		// Turns a delay into a local time, e.g. 60 means one minute from now, and always passes
		// false for daily repeat.
		PushNotification(title, message, DateTime.Now.AddSeconds(seconds), false);
	
	}
	
	public static void PushNotification(string title, string message, DateTime date , bool everyDay) 
	{
		Debug.Log("【推送通知】:" + message + "==" + date.ToString());	
		
	}

	public static void CleanNotifications()
	{

	}

}
