/*
 * Fetches a URL with Unity's WWW inside a coroutine run on the supplied MonoBehaviour. On success
 * it passes the body text to the success callback; on each error it calls the failure callback,
 * waits, and tries again, with no limit on attempts.
 */
using System.Collections;
using UnityEngine;

namespace Jalvevan.Server
{
    public class WWWRetriable
    {
        private event OnSuccess onSuccess = delegate { };
        private event OnFailure onFailure = delegate { };

        public delegate void OnFailure(string errorString);
        public delegate void OnSuccess(string content);

        private string url;
        private float retrySeconds = 1f;
        private int retryMaxSeconds = 5;
        private float retryIncreaseRate = 1f;
        private MonoBehaviour behavior;

        public WWWRetriable(string url, MonoBehaviour behavior, OnSuccess success, OnFailure failure)
        {
            this.url = url;
            this.behavior = behavior;
            this.onSuccess = success;
            this.onFailure = failure;
        }

        public void Start()
        {
            behavior.StartCoroutine(WaitForRequest());
        }

        IEnumerator WaitForRequest()
        {
            WWW www = new WWW(url);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                onFailure(www.error);
             
                // The wait grows by retryIncreaseRate per failure and is capped at
                // retryMaxSeconds. Because it lives on the instance, it carries across retries,
                // giving waits of 1, 2, 3, 4, 5, 5 seconds.
                yield return new WaitForSeconds(retrySeconds);
                retrySeconds += retryIncreaseRate;
                retrySeconds = Mathf.Min(retrySeconds, retryMaxSeconds);
                www = new WWW(url);

                // The retry runs as a fresh coroutine, and this one ends.
                behavior.StartCoroutine(WaitForRequest());
                yield break;
            }
            else
            {
                onSuccess(www.text);
            }
        }
    }
}
