/// <summary>
/// A lazily created singleton whose three getters each return an empty string.
/// </summary>
public class LogNCrashManager
{
	private static LogNCrashManager instance;

	public static LogNCrashManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LogNCrashManager();
			}
			return instance;
		}
	}

	public string getUUID()
	{
		return string.Empty;
	}

	public string getCarrier()
	{
		return string.Empty;
	}

	public string getCountryCode()
	{
		return string.Empty;
	}
}
