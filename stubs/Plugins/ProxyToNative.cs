// Stand-in for the ProxyToNative plug-in namespace that Notification.cs imports; nothing in it is used.
namespace ProxyToNative
{
}
