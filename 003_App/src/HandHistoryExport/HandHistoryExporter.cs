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
        private readonly Lazy<DocumentCacheBase> documentCache;

        private DocumentCacheBase DocumentCache
            => this.documentCache.Value;

        protected override string BuildWindowTitle(HandHistoryData handHistoryData)
        {
            var blinds =
                handHistoryData.QrBLotpXMnH()
                               .GameDescription !=
                null &&
                handHistoryData.QrBLotpXMnH()
                               .GameDescription.Limit !=
                null
                    ? string.Format(ResourceStrings.qrALHWsxR7x(36054),
                                    handHistoryData.QrBLotpXMnH()
                                                   .GameDescription.Limit.SmallBlind,
                                    handHistoryData.QrBLotpXMnH()
                                                   .GameDescription.Limit.BigBlind)
                    : ResourceStrings.qrALHWsxR7x(36040);

            return handHistoryData.QrBLotpXMnH()
                                  .GameDescription !=
                   null &&
                   handHistoryData.QrBLotpXMnH()
                                  .GameDescription.IsTournament
                       ? string.Format(ResourceStrings.qrALHWsxR7x(36124),
                             handHistoryData.QrBLotpXMnH()
                                            .TableName,
                             handHistoryData.xUWLoCmUfdp(),
                             blinds.Replace(ResourceStrings.qrALHWsxR7x(1164),
                                               string.Empty))
                       : handHistoryData.QrBLotpXMnH()
                                        .TableName +
                         " - " +
                         blinds + ResourceStrings.qrALHWsxR7x(36086);
        }

        public override void Import(HandHistoryData handHistoryData)
        {
            try
            {
                handHistoryData.QrBLotpXMnH()
                               .TableName = this.SanitizeTableName(handHistoryData.QrBLotpXMnH()
                                                                            .TableName);

                var fileName = this.BuildWindowTitle(handHistoryData);
                this.UpdateWindowTitle(handHistoryData.xUWLoCmUfdp(),
                                 fileName);

                var converter = new HandHistories.Converters.IpokerConverter();

                var result = converter.Convert(handHistoryData.QrBLotpXMnH());

                var eventArgs =
                    new XmlDocumentSource
                        {
                            Group = handHistoryData.QrBLotpXMnH()
                                                   .HandId.ToString(),
                            Document = result.ToHandHistoryXmlDocument(),
                            Key = handHistoryData.QrBLotpXMnH()
                                                       .TableName
                        };

                this.DocumentCache.SaveDocument(eventArgs);
            }
            catch (Exception ex)
            {
                LogProvider.Log.Error(this,
                                      string.Format(ResourceStrings.qrALHWsxR7x(33286),
                                      handHistoryData.QrBLotpXMnH()
                                                     .HandId,
                                      handHistoryData.xUWLoCmUfdp()),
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
