/*
 * Queueable event that uploads a local document file. CreateOfflineDataAsync sets TemporaryId from
 * TemporaryIdManager and returns it. ProcessAsync later opens the file at FilePath, uploads it
 * under FileName through DocumentService and registers the upload result for that TemporaryId.
 * Failures are not retried; HandleErrorAsync instead shows a German error message that names the
 * file.
 */
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DorfFunkShared.Shared.Service.EventQueue.Event
{
    
    public class DFTemporaryDocumentItemUploadRequest : IQueueableEvent
    {

        public const string ErrorId = "DFTemporaryDocumentItemUploadRequestFailed";

        //IQueueableEvent

        public string Identifier => null; //default

        /// <summary>
        /// JsonIgnore keeps the retry count out of the JSON produced by ToJson.
        /// </summary>
        [JsonIgnore]
        public int Retries { get; set; }

        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        public string FilePath { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// Builds a new FileResult from FilePath on every read; nothing is cached.
        /// </summary>
        public FileResult DocumentFile
        {
            get { return new FileResult(FilePath); }
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.DocumentItem);
            return TemporaryId;
        }

        /// <summary>
        /// Matches the string that CreateOfflineDataAsync returns.
        /// </summary>
        public Type GetReturnType()
        {
            return typeof(string);
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key includes TemporaryId, so errors from different uploads are
            // debounced separately over the one-second window.
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                //show immediately on error
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Das Dokument " + FileName + " konnte leider nicht hochgeladen werden. Du kannst dies auch später noch bearbeiten und das Dokument nachträglich hinzufügen.",
                    CancelText = "OK",
                    ShowMessage = true,
                    SenderType = GetType(),
                    RelatedId = TemporaryId,
                    ErrorId = ErrorId
                }, nameof(HandleErrorAsync));
            }, TimeSpan.FromSeconds(1));
        }

        //process
        public async Task<object> ProcessAsync()
        {
            // ConfigureAwait(true) resumes on the captured context after each await.
            var stream = await DocumentFile.OpenReadAsync().ConfigureAwait(true);
            var uploadReturn = await DocumentService.Instance.UploadTemporaryDocumentItemAsync(stream, FileName).ConfigureAwait(true);

            // TemporaryId is null when CreateOfflineDataAsync has not run first; the upload result
            // is still returned, but no id mapping is recorded.
            if (TemporaryId != null)
            {
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, uploadReturn);
            }

            return uploadReturn;
        }

        public async Task RemoveOfflineDataAsync() {}

        public bool ShouldRetry()
        {
            return false;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver) {}
    }
}
