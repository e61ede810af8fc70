// Stand-in for the DOTween asset: CameraManager imports its namespace and calls none of it.
namespace DG.Tweening { }
