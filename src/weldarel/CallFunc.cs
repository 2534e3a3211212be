namespace weldarel
{
	/// <summary>
	/// A callback kept with its parameter; execute calls it with that parameter.
	/// </summary>
	public class CallFunc : GGAction
	{
		public delegate void CallBack2(object param);

		private CallBack2 callBack;
		private object param;

		public CallFunc(CallBack2 callBack, object param)
		{
			this.callBack = callBack;
			this.param = param;
		}

		public override void execute()
		{
			callBack(param);
		}
	}
}
