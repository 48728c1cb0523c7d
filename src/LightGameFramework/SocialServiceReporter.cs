/*
 * Shows a dialog when the SNSButton on the same GameObject reports a finished post. Keys are built
 * from snsKey: with "Twitter", a success shows "Twitter.PostSuccess.Title" and
 * "Twitter.PostSuccess.Message" with the "CommonDialogue.OK" button, and a failure uses
 * "Twitter.PostFail" in their place.
 */
using UnityEngine;

namespace LightGameFramework
{
    public class SocialServiceReporter : MonoBehaviour
    {

        [SerializeField]
        private string snsKey;

        private SNSButton service;

        void Start()
        {
            service = GetComponent<SNSButton>();

            if (service != null)
            {
                service.OnPostSucceded += OnPostSucceeded;
                service.OnPostFailed += OnPostFailed;
            }
        }

        /// <summary>
        /// Handlers are removed only if Start found an SNSButton.
        /// </summary>
        void OnDestroy()
        {
            if (service != null)
            {
                service.OnPostSucceded -= OnPostSucceeded;
                service.OnPostFailed -= OnPostFailed;
            }
        }

        private void OnPostSucceeded()
        {
            ShowMessageWithBaseKey(snsKey + ".PostSuccess");
        }

        private void OnPostFailed()
        {
            ShowMessageWithBaseKey(snsKey + ".PostFail");
        }

        private void ShowMessageWithBaseKey(string baseKey)
        {
            CommonDialogue.ShowMessageWithKey(
                baseKey + ".Title",
                baseKey + ".Message",
                "CommonDialogue.OK");
        }
    }
}
