// Stand-in for the AUP consent plugin: runs plugin callbacks, here at once on the calling thread.
using System;

namespace AUP
{
	public class Dispatcher
	{
		static Dispatcher instance;

		public static Dispatcher GetInstance()
		{
			if (instance == null) {
				instance = new Dispatcher();
			}
			return instance;
		}

		public void InvokeAction(Action action)
		{
			action();
		}
	}
}
