// Stand-in for HOTween (Holoville.HOTween): moves a Vector3 property of a target to a value over the
// stand-in engine's virtual time.
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal string property;
        internal object end_value;

        /// <summary>
        /// A second call replaces the first property, whereas HOTween's TweenParms tweens every
        /// property added with Prop.
        /// </summary>
        public TweenParms Prop(string name, object value)
        {
            property = name;
            end_value = value;
            return this;
        }
    }

    public static class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            Engine.StartCoroutine(null, Tween(target, target.GetType().GetProperty(parms.property), (Vector3)parms.end_value, duration));
        }

        static IEnumerator Tween(object target, PropertyInfo property, Vector3 end, float duration)
        {
            Vector3 start = (Vector3)property.GetValue(target);
            double begin = Engine.time;
            while (Engine.time < begin + duration)
            {
                property.SetValue(target, Vector3.Lerp(start, end, (float)((Engine.time - begin) / duration)));
                yield return null;
            }
            property.SetValue(target, end);
        }
    }
}
