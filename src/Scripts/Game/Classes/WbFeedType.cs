// Feed quality; index into WbPen.penFeed[petType, feedType].
public enum WbFeedType
{
	Normal = 0,
	Medium = 1,
	Premium = 2
}
