/*
 * Lazily creates one shared AppInstance on first call and returns it afterwards.
 */
using UnityEngine;

public class AppInstance
{
	private static AppInstance instance_;
	
	public static AppInstance sharedInstance()
	{
		if(AppInstance.instance_==null)
			AppInstance.instance_ = new AppInstance();
		
		return AppInstance.instance_;
	}
}
