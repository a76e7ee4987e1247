// Stand-in for the GrowthPush SDK's Android middleware class, which offers the same calls as
// GrowthPush (the project names it only when built for Android).
public class GrowthPushMiddleware : GrowthPush
{
}
