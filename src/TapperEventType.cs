/// <summary>
/// Event kinds passed to Tapper; VideoTimes is its only member.
/// </summary>
public enum TapperEventType {
    VideoTimes
}
