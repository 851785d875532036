/// <summary>
/// Pairs an ad zone identifier with its video zone type, both set at construction.
/// </summary>
public class ADCVideoZone {
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;

	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType) {
		this.zoneId = newZoneId;
		this.zoneType = newVideoZoneType;
	}
}
