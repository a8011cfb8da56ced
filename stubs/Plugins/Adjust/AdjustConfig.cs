// Stand-in of the Adjust SDK (com.adjust.sdk.AdjustConfig): holds the start settings; nothing is sent anywhere.
namespace com.adjust.sdk
{
	public class AdjustConfig
	{
		internal string appToken;
		internal AdjustEnvironment environment;
		internal AdjustLogLevel? logLevel;
		internal bool? eventBufferingEnabled;

		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public void setLogLevel(AdjustLogLevel logLevel)
		{
			this.logLevel = logLevel;
		}

		public void setEventBufferingEnabled(bool eventBufferingEnabled)
		{
			this.eventBufferingEnabled = eventBufferingEnabled;
		}
	}
}
