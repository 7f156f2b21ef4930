/*
 * Slides between registered pages and keeps a history of titles so the user can go back. Pages are
 * stored by title in one shared dictionary, and a stack records the order of visits. TransitionTo
 * and Back slide the outgoing page off and the incoming page on using Prime31 move tweens, then
 * notify subscribers. Each page has to be registered with AddPage or SetStartingPage before it can
 * be shown. The error dialog hides the root of whichever page is on top of the stack and restores
 * it when the dialog is dismissed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Prime31.MessageKit;
using Jalvevan;
using Assets.Jalvevan.Util;

namespace Assets.Jalvevan.UI.Animation
{
    public static class NavigationManager
    {
        public delegate void OnTransition(string previousPage, string nextPage, object context);
        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscribers does not
        /// throw.
        /// </summary>
        private static event OnTransition onTransition = delegate { };
        public delegate void OnTransitionComplete(string currentPage);
        private static event OnTransitionComplete onTransitionComplete = delegate { };

        /// <summary>
        /// The first GameObject registered under a title is kept; later ones are ignored.
        /// </summary>
        private static Dictionary<string, GameObject> pages = new Dictionary<string, GameObject>();
        /// <summary>
        /// Every title on this stack is a key in pages, because TransitionTo checks the key first
        /// and only pushes afterwards.
        /// </summary>
        private static Stack<string> stack = new Stack<string>();

        private static float FadeInDuration = 0.4f;
        private static float FadeOutDuration = 0.4f;

        /// <summary>
        /// Registers the page as visible and pushes it without any animation. It has to run before
        /// GetCurrentPage or the error dialog methods, which peek the stack and throw if it is
        /// empty. The push happens even when the title was already registered.
        /// </summary>
        public static void SetStartingPage(string title, GameObject page)
        {
            AddPage(title, page, true);
            stack.Push(title);
        }

        /// <summary>
        /// Pages added hidden stay inactive until a fade-in reactivates them. A duplicate title
        /// leaves the existing page untouched, including its active state.
        /// </summary>
        public static void AddPage(string title, GameObject page, bool isVisible = false)
        {
            if (!NavigationManager.pages.ContainsKey(title))
            {
                NavigationManager.pages.Add(title, page);
                // hide all but the first page
                if (!isVisible)
                {
                    disable(page);
                }
            }
        }

        /// <summary>
        /// Peek throws InvalidOperationException when no page has been pushed yet.
        /// </summary>
        public static GameObject GetCurrentPage()
        {
           return NavigationManager.pages[NavigationManager.stack.Peek()];
        }

        public static void TransitionTo(string title)
        {
            TransitionTo(title, null);
        }

        public static void TransitionTo(string title, object param)
        {
            // While the click wait is not done, the call does nothing: no exception, no push, no
            // event.
            if (false == clickWait.IsWaitDone())
                return;

            if (!NavigationManager.pages.ContainsKey(title))
            {
                throw new ArgumentOutOfRangeException("Invalid page title");
            }
            // On the first transition the stack is empty, so subscribers receive a null previous
            // page.
            string prev = null;
            if (NavigationManager.stack.Count > 0)
            {
                prev = NavigationManager.stack.Peek();
                fadeOutToLeft(NavigationManager.pages[prev]);
            }
            GameObject nextPage = NavigationManager.pages[title];
            // The push must happen before the tweens start, because their completion handlers
            // report whatever title is on top of the stack when they finish.
            NavigationManager.stack.Push(title);
            // Puts the incoming page at viewport x 1.5, which is half a screen width past the
            // right edge, before it slides in.
            nextPage.transform.position = getOffset(false);
            fadeInToLeft(nextPage);
            NavigationManager.onTransition(prev, title, param);
        }

        /// <summary>
        /// Reverses the last TransitionTo: the top page slides out and the page beneath comes in
        /// from viewport x -0.5, off the left edge. At least two entries are needed, so the
        /// starting page can never be popped.
        /// </summary>
        public static void Back()
        {
            if (NavigationManager.stack.Count < 2) return;
            string prev = NavigationManager.stack.Pop();
            string curr = NavigationManager.stack.Peek();
            fadeOutToRight(NavigationManager.pages[prev]);
            NavigationManager.pages[curr].transform.position = getOffset(true);
            fadeInToRight(NavigationManager.pages[curr]);
            // Subscribers are told at once, before either tween finishes; the complete event
            // follows later. Back always passes a null context.
            NavigationManager.onTransition(prev, curr, null);
        }

       public static void AddTransitionCompleteCallback(OnTransitionComplete onTransition)
        {
            NavigationManager.onTransitionComplete += onTransition;
        }
        public static void RemoveTransitionCompleteCallback(OnTransitionComplete onTransition)
        {
            NavigationManager.onTransitionComplete -= onTransition;
        }

        public static void AddTransitionCallback(OnTransition onTransition)
        {
            NavigationManager.onTransition += onTransition;
        }
        
        public static void RemoveTransitionCallback(OnTransition onTransition)
        {
            NavigationManager.onTransition -= onTransition;
        }

        /// <summary>
        /// Takes only x from the converted point. Example: true gives viewport -0.5, false gives
        /// viewport 1.5, each turned into a world x coordinate by the main camera.
        /// </summary>
        private static Vector3 getOffset(bool isLeft = false)
        {
            float offset = isLeft ? -0.5f : 1.5f;
            Vector3 worldOffset = new Vector3(offset, 0f, 0f);
            Vector3 screenOffset = new Vector3(Camera.main.ViewportToWorldPoint(worldOffset).x, 0f, 0f);
            return screenOffset;
        }
        
        private static void disable(GameObject gameObject)
        {
            gameObject.SetActive(false);
        }


        private static void fadeInToLeft(GameObject gameObject)
        {
            gameObject.SetActive(true);
            // The completion handler reads the stack top when the tween ends, so a transition
            // started in the meantime changes which title gets reported.
            gameObject.MoveLeft(NavigationManager.getOffset().x, FadeInDuration).
                setCompletionHandler(tw =>
                {
                // notify other page they completed transition
                NavigationManager.onTransitionComplete(NavigationManager.stack.Peek());
                }).start();
        }

        private static void fadeInToRight(GameObject gameObject)
        {
            gameObject.SetActive(true);
            gameObject.MoveRight(NavigationManager.getOffset().x, FadeInDuration).
                setCompletionHandler(tw =>
                {
                    // notify other page they completed transition
                    NavigationManager.onTransitionComplete(NavigationManager.stack.Peek());
                }).start();
        }

        private static void fadeOutToLeft(GameObject gameObject)
        {
            gameObject.MoveLeft(NavigationManager.getOffset().x, FadeOutDuration).
                setCompletionHandler(tw =>
                {
                // The page is deactivated only after its slide has finished, so it stays visible
                // while it moves.
                gameObject.SetActive(false);
                }).start();
        }

        private static void fadeOutToRight(GameObject gameObject)
        {
            gameObject.MoveRight(NavigationManager.getOffset().x, FadeOutDuration).
                setCompletionHandler(tw =>
                {
                gameObject.SetActive(false);
            }).start();
        }

        /// <summary>
        /// The lock guards errorDlg, so at most one dialog instance exists; a null errorDlg means
        /// no dialog is showing.
        /// </summary>
        private static object errorDlgLock = new object();
        private static GameObject errorDlg = null;
        private static global::Jalvevan.Util.WaitUntilDuration clickWait = new global::Jalvevan.Util.WaitUntilDuration();

        /// <summary>
        /// Hides the whole root hierarchy of the current page, not only the page, then loads the
        /// prefab, localizes it and places it at (0, 10). A second call while a dialog is showing
        /// returns without doing anything.
        /// </summary>
        public static void ShowErrorDialog() {

            lock (NavigationManager.errorDlgLock)
            {
                if (NavigationManager.errorDlg != null)
                {
                    return;
                }

                GameObject currPage = pages[stack.Peek()];
                currPage.transform.root.gameObject.SetActive(false);

                NavigationManager.errorDlg = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/ErrorDialog"));
                
                TranslationUtil.updateLocalization(errorDlg);
                
                NavigationManager.errorDlg.transform.position = new Vector3(0, 10);
            }
        }

        public static void DismissErrorDialog() {
                        
            lock (NavigationManager.errorDlgLock)
            {
                if (NavigationManager.errorDlg == null)
                {
                    return;
                }

                NavigationManager.errorDlg.SetActive(false);
                GameObject.Destroy(NavigationManager.errorDlg);

                NavigationManager.errorDlg = null;
                
                // Reactivates both the root and the page, because the page may itself have been
                // inactive under its root.
                GameObject currPage = pages[stack.Peek()];
                currPage.transform.root.gameObject.SetActive(true);
                currPage.SetActive(true);
            }



        }

        

    }
}
