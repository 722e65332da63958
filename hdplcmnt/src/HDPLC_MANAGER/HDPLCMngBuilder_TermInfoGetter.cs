/*
 * Fetches information for discovered terminals in batches taken from an iterator. Each terminal is
 * marked succeeded and complete, or failed and handed back for retry. Initial is called at build
 * start and ResetResult before each retry round; GetTermInfo is then called repeatedly until it
 * returns false. GetNum counts successes over the whole build, Result keeps the first nonzero
 * command result of the round, and ListCount resets the iterator whenever the list size changes.
 */
using System.Collections.Generic;
using HDPLC_ACCESS;

namespace HDPLC_MANAGER
{
    /// <summary>
    /// 端末情報構築時の端末情報取得クラス
    /// 見つかった端末の情報を一定数ずつ取得し、取得済み/失敗を記録する
    /// </summary>
    public class HDPLCMngBuilder_TermInfoGetter
    {
        protected HDPLCMngPLCTerminalList ObjList;
        protected HDPLCMngBuilder_CommandRunner ObjBuilderRunner;

        /// <summary>取得できた端末数</summary>
        protected int GetNum;
        /// <summary>取得結果(0:成功、それ以外:失敗したコマンドの結果)</summary>
        protected int Result;
        /// <summary>取得済み管理を作った時のリスト件数</summary>
        protected int ListCount = -1;

        public void NotifyList(HDPLCMngPLCTerminalList obj)
        {
            ObjList = obj;
        }

        public void NotifyBuilderCommandRunner(HDPLCMngBuilder_CommandRunner obj)
        {
            ObjBuilderRunner = obj;
        }

        /// <summary>構築開始時の初期化</summary>
        public void Initial()
        {
            GetNum = 0;
            Result = 0;
            // -1 never equals a list count, so the next GetTermInfo call resets the iterator.
            ListCount = -1;
        }

        /// <summary>再取得周回ごとの結果の初期化</summary>
        public void ResetResult()
        {
            // GetNum is left as is, so the success count keeps adding up across retry rounds.
            Result = 0;
        }

        /// <summary>
        /// 未取得の端末を一定数取り出して情報を取得する
        /// basic に含まれない基本情報(ビルド情報/イメージ情報)は基準端末からコピー済み
        /// </summary>
        /// <returns>取得対象があれば true、なければ false</returns>
        public bool GetTermInfo(HDPLCMngPLCTerminalListIterator iter, HDPLCMngBuilder.BASIC_INFO basic, int versionID, bool flag)
        {
            // 端末が増えた(または構築開始)なら取得済み管理を作り直す。要求済みの端末は除外されるので再取得はしない
            if (ObjList.Count != ListCount)
            {
                // Only a change in count triggers this; replacing terminals while the count stays
                // the same does not.
                iter.Reset();
                ListCount = ObjList.Count;
            }

            // versionID が -1 (基準端末のバージョン前提なし)の時は同じファームバージョンごとに取り出す
            List<HDPLCMngPLCTerminal> batch = iter.ExtractTerminalList(true, flag, versionID == -1, true, false, false);
            // An empty batch means nothing is left to fetch, and the caller stops looping.
            if (batch.Count == 0)
            {
                return false;
            }

            // 基準端末からコピー済みの基本情報は取得しない(コピー元にも無かった場合は取得する)
            foreach (HDPLCMngPLCTerminal term in batch)
            {
                // The build-info flag is cleared only when basic lacks BUILDINFO and the
                // terminal's E4Function is not -1; otherwise the build info is fetched.
                if (((basic & HDPLCMngBuilder.BASIC_INFO.BUILDINFO) == HDPLCMngBuilder.BASIC_INFO.NONE) && (term.E4Function != -1))
                {
                    term.ResetUpdateFlags(HDPLCMngPLCTerminal.UpdateGet.GET_BUILD_INFO);
                }
                // The image-version flag is cleared only when basic lacks IMAGEINFO and
                // ActiveFirmVer is already non-empty.
                if (((basic & HDPLCMngBuilder.BASIC_INFO.IMAGEINFO) == HDPLCMngBuilder.BASIC_INFO.NONE) && !string.IsNullOrEmpty(term.ActiveFirmVer))
                {
                    term.ResetUpdateFlags(HDPLCMngPLCTerminal.UpdateGet.GET_IMGVERSION);
                }
            }

            // The flags passed are the iterator's flags for this batch. Only the first nonzero
            // return is kept in Result.
            int ret = ObjBuilderRunner.GetFlashInfoSplit(batch, versionID, iter.GetUpdateFlags(batch));
            if ((ret != 0) && (Result == 0))
            {
                Result = ret;
            }

            string base_mac = ObjBuilderRunner.GetBaseMac();
            foreach (HDPLCMngPLCTerminal term in batch)
            {
                // The terminal whose MAC matches the runner's base MAC is recorded as local; every
                // other terminal is recorded as remote.
                HDPLCAccess.SendType type = (term.Mac == base_mac) ? HDPLCAccess.SendType.SendType_Local : HDPLCAccess.SendType.SendType_Remote;
                // 全項目取得できた端末は取得済み、残った項目がある端末は失敗(再取得対象)
                if (term.UpdateFlags == HDPLCMngPLCTerminal.UpdateGet.NONE)
                {
                    term.SetSuccess(type);
                    term.SetComplete();
                    GetNum++;
                }
                else
                {
                    term.SetFailed(type);
                    // Failed terminals go back to the iterator, which may offer them again in a
                    // later round.
                    iter.AddFailed(term.Mac);
                }
            }
            return true;
        }

        /// <summary>見つかった端末数</summary>
        public int GetTotalTerminalNum()
        {
            // Counts every terminal in the list, including those not yet completed or failed.
            return ObjList.Count;
        }

        /// <summary>取得できた端末数</summary>
        public int GetGettingTerminalNum()
        {
            return GetNum;
        }

        public int GetResult()
        {
            return Result;
        }
    }
}
