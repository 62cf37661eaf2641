/// <summary>
/// Static string Stage, shared by any code that reads or sets it.
/// </summary>
public static class VariableStore {
	public static string Stage;
}	
