/// <summary>
/// Ids of the outdoor locations, in the order of the location selector's slots 1 to 4 (snow, park,
/// beach, forest). The hotel is id 1 and has no entry here.
/// </summary>
public enum LocationType {
	ROOM_WHEELS = 51,
	ROOM_DANCE = 52,
	ROOM_MARKET = 53,
	ROOM_GARDEN = 54
}
