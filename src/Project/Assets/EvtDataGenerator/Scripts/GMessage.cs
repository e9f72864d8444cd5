/*
 * Specializes AdventureMessage with itself as the type argument; its custom-script check returns
 * true whatever _isGoNext holds.
 */
using UnityEngine;


namespace UserLibrary
{
    public class GMessage : AdventureMessage<GMessage>
    {
        /// <summary>
        /// Because new hides the inherited Awake, only the base.Awake call below still runs it.
        /// </summary>
        protected new void Awake()
        {
            base.Awake();
        }

        //---------------------------------------------------------------------
        // カスタムスクリプト前に
        //---------------------------------------------------------------------
        override public bool CheckCustomScript(bool _isGoNext)
        {
            // カスタムスクリプトを入れてみる場合はここで入れる。

            return (true);
        }

    }
}
