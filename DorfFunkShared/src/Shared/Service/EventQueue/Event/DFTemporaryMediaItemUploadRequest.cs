/*
 * Queueable event that uploads a local image file. CreateOfflineDataAsync sets TemporaryId from
 * TemporaryIdManager and returns it. ProcessAsync then reads the file at LocalPath, uploads it
 * through MediaService and records the upload result as the real id for that TemporaryId. No retry
 * is requested, and HandleErrorAsync reports a German error message that, unlike the document
 * upload's message, does not name the file.
 */
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Service;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace DorfFunkShared.Shared.Service.EventQueue.Event
{
    public class DFTemporaryMediaItemUploadRequest : IQueueableEvent
    {
        public const string ErrorId = "DFTemporaryMediaItemUploadRequestFailed";

        //IQueueableEvent

        public string Identifier => null; //default

        /// <summary>
        /// JsonIgnore keeps the retry count out of the ToJson output.
        /// </summary>
        [JsonIgnore]
        public int Retries { get; set; }

        [DataMember(Name ="temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        [DataMember(Name ="localPath", EmitDefaultValue = false)]
        public string LocalPath { get; set; }
        /// <summary>
        /// Each read creates a new MediaFile whose stream delegate opens LocalPath with
        /// File.OpenRead; LocalPath is passed both as the path and as the last argument.
        /// </summary>
        public MediaFile MediaFile
        {
            get { return new MediaFile(LocalPath, () => File.OpenRead(LocalPath), null, LocalPath); }
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.MediaItem);

            return TemporaryId;
        }

        public Type GetReturnType()
        {
            return typeof(string);
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The key includes TemporaryId, so error debouncing is per upload over a one-second
            // window.
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                //show immediately on error
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Ein Bild konnte leider nicht hochgeladen werden. Du kannst dies auch später noch bearbeiten und das Bild nachträglich hinzufügen.",
                    CancelText = "OK",
                    ShowMessage = true,
                    SenderType = GetType(),
                    RelatedId = TemporaryId,
                    ErrorId = ErrorId
                }, nameof(HandleErrorAsync));
            }, TimeSpan.FromSeconds(1));
        }

        public async Task<object> ProcessAsync()
        {
            // GetStream runs the delegate above, so LocalPath is opened only at this moment; the
            // second upload argument is null.
            var uploadReturn = await MediaService.Instance.UploadTemporaryMediaItemAsync(MediaFile.GetStream(), null);

            // Without a prior CreateOfflineDataAsync call TemporaryId is null, so the result is
            // returned without an id mapping.
            if (TemporaryId != null)
            {
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, uploadReturn);
            }

            return uploadReturn;
        }

        public async Task RemoveOfflineDataAsync()
        {
        }

        public bool ShouldRetry()
        {
            return false;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }
    }
}
