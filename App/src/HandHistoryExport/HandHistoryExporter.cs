/*
 * Takes one captured hand per Import call and renames its table window to a title built from the
 * table name, the blinds and whether it is a tournament. It then converts the hand with
 * IpokerConverter into an XML document and stores that document in a cache resolved through the
 * service locator. Import sanitizes the table name first, so the title and the cache key both use
 * the cleaned name. Any failure in Import is logged with the hand id and window handle and is not
 * rethrown. CreateTableWindow supplies an overlay controller with aspect keeping switched on.
 */
namespace HandHistoryExport
{
    using System;
    using DocumentCaching;
    using HandHistoryModels;
    using CommonServiceLocator;
    using OverlayUi;
    using QuateLin.Common.Log;
    using StringResources;
    using StringTable;
    using WindowTitleSync;
    using XmlDocumentModels;

    internal class HandHistoryExporter : TableWindowTracker
    {
        /// <summary>
        /// Resolved on first use rather than at construction, so the service locator only needs a
        /// DocumentCacheBase registered by the time the first hand is imported.
        /// </summary>
        private readonly Lazy<DocumentCacheBase> documentCache;

        private DocumentCacheBase DocumentCache
            => this.documentCache.Value;

        protected override string BuildWindowTitle(HandHistoryData handHistoryData)
        {
            // Falls back to resource 36040 when either GameDescription or its Limit is null;
            // otherwise the small and big blind fill format 36054.
            var blinds =
                handHistoryData.GetHandHistory()
                               .GameDescription !=
                null &&
                handHistoryData.GetHandHistory()
                               .GameDescription.Limit !=
                null
                    ? string.Format(ResourceStrings.GetString(36054),
                                    handHistoryData.GetHandHistory()
                                                   .GameDescription.Limit.SmallBlind,
                                    handHistoryData.GetHandHistory()
                                                   .GameDescription.Limit.BigBlind)
                    : ResourceStrings.GetString(36040);

            // A null GameDescription takes the non-tournament branch. For tournaments, format
            // 36124 gets the table name, the window handle and the blinds text with any occurrence
            // of resource 1164 removed. Otherwise the title is table name, " - ", blinds and the
            // 36086 suffix.
            return handHistoryData.GetHandHistory()
                                  .GameDescription !=
                   null &&
                   handHistoryData.GetHandHistory()
                                  .GameDescription.IsTournament
                       ? string.Format(ResourceStrings.GetString(36124),
                             handHistoryData.GetHandHistory()
                                            .TableName,
                             handHistoryData.GetWindowHandle(),
                             blinds.Replace(ResourceStrings.GetString(1164),
                                               string.Empty))
                       : handHistoryData.GetHandHistory()
                                        .TableName +
                         " - " +
                         blinds + ResourceStrings.GetString(36086);
        }

        public override void Import(HandHistoryData handHistoryData)
        {
            try
            {
                handHistoryData.GetHandHistory()
                               .TableName = this.SanitizeTableName(handHistoryData.GetHandHistory()
                                                                            .TableName);

                var title = this.BuildWindowTitle(handHistoryData);
                this.UpdateWindowTitle(handHistoryData.GetWindowHandle(),
                                 title);

                var converter = new HandHistories.Converters.IpokerConverter();

                var result = converter.Convert(handHistoryData.GetHandHistory());

                // Group is the hand id as a string and Key is the sanitized table name.
                var source =
                    new XmlDocumentSource
                        {
                            Group = handHistoryData.GetHandHistory()
                                                   .HandId.ToString(),
                            Document = result.ToHandHistoryXmlDocument(),
                            Key = handHistoryData.GetHandHistory()
                                                       .TableName
                        };

                this.DocumentCache.SaveDocument(source);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so later hands still import. By the time
                // conversion or saving fails, the window title may already have been changed.
                LogProvider.Log.Error(this,
                                      string.Format(ResourceStrings.GetString(33286),
                                      handHistoryData.GetHandHistory()
                                                     .HandId,
                                      handHistoryData.GetWindowHandle()),
                                      ex);
            }
        }

        protected override OverlayController CreateTableWindow()
        {
            var controller =
                new OverlayController(TextResources.GetClassName());

            controller.SetKeepAspect(true);

            return controller;
        }

        public HandHistoryExporter()
        {
            this.documentCache = new Lazy<DocumentCacheBase>(
                () => ServiceLocator.Current
                                    .GetInstance<DocumentCacheBase>());
        }
    }
}
