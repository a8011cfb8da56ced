/// <summary>
/// Data that finishes its own derived state once its stored fields are filled: after a master
/// table or row is set up from CSV, and after it is read back from a save file.
/// </summary>
public interface IDataAfterSetup
{
	void AfterSetup();
}
