/// <summary>
/// The save manager's contracts: a part that reads its saved state (DoLoad) and writes it
/// (DoSave, with the save's name).
/// </summary>
public interface SmLoader
{
	void DoLoad();
}

public interface SmSaver
{
	void DoSave(string saveName);
}

public interface LoaderAndSaver : SmLoader, SmSaver
{
}
