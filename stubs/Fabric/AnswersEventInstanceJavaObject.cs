// Stand-in for Fabric's Answers event wrapper: it only carries the Java object of an event.
using UnityEngine;

namespace Fabric.Answers.Internal
{
    public class AnswersEventInstanceJavaObject
    {
        public AndroidJavaObject javaObject;
    }
}
