namespace CydeTec
{
	/// <summary>
	/// A delegate for the callback function used when a sensor is selected and the add button is clicked.
	/// </summary>
	/// <param name="sensor">The SensorBase (derivation base class of all sensors) to be added to the selected sub task.</param>
	public delegate void AddSensorCallback(DF.SensorBase sensor);
	
	
	namespace WelrilixTaskSettingsUI 
	{
		/// <summary>
		/// Raised when a task setting is renamed; it carries no arguments, so handlers must read
		/// the new name from the settings themselves.
		/// </summary>
		public delegate void TaskSettingsNameChanged();
	}
}
