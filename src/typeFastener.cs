/// <summary>
/// The five sprites a fired piece can wear.
/// </summary>
public enum typeFastener{fastener1,fastener2,fastener3,fastener4,fastener5}
