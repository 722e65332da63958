/*
 * Maps a PLC terminal's QUATRO settings (AFE clock, division number, channel number and PLC clock
 * select) to a frequency range, and converts between carrier numbers and frequencies inside that
 * range. GetFrequencyRange derives a mode and reads the range from a fixed table. calcMinMaxFeq
 * computes the range by formula instead, and the calcCarrierToFreq and calcFreqToCarrier methods
 * place carriers 0 to 431 evenly across it. CorrectSpeed and CorrectPhyrate scale values by the
 * same clock factors, and CorrectSpeed first requires CheckQuatroSetting to pass.
 */
namespace hdplcmnt
{    
    public class Quatro
    {
        /// <summary>
        /// QUATRO周波数範囲
        /// </summary>
        public enum QUATROMODE
        {
            X_1 = 0,
            X_2,
            X_3,
            X_4,
            X_5,
            X_6,
            X_7,
            X_8,
            X_9,
            X_10,
            X_11,
            X_ERR,
        }

        /// <summary>
        /// QUATRO周波数範囲テーブル用
        /// </summary>
        private class FreqRange
        {
            public float start_freq;
            public float end_frea;
            public FreqRange(float a, float b)
            {
                start_freq = a;
                end_frea = b;
            }
        }

        // QUATRO周波数範囲テーブル
        private static FreqRange[] freqRangeTbl = new FreqRange[] {
            new FreqRange(2.0f, 27.9f),
            new FreqRange(2.1f, 13.9f),
            new FreqRange(16.6f, 27.9f),
            new FreqRange(2.0f, 6.9f),
            new FreqRange(8.3f, 14.9f),
            new FreqRange(16.1f, 22.7f),
            new FreqRange(23.9f, 30.5f),
            new FreqRange(4.3f, 56.5f),
            new FreqRange(33.2f, 59.5f),
            new FreqRange(32.2f, 45.4f),
            new FreqRange(47.8f, 61.0f)};

        /// <summary>
        /// 搬送波周波数間隔
        /// </summary>
        public const double CARRIER_SPACE = 0.06103515625;

        /// <summary>
        /// 機器の設定値から周波数を算出
        /// </summary>
        static public Quatro.QUATROMODE GetFrequencyRange(HDPLC_MANAGER.HDPLCMngPLCTerminal term, out float start_freq, out float end_freq)
        {
            Quatro.QUATROMODE mode = Quatro.QUATROMODE.X_ERR;
            // Terminals that are not BCP2 always get X_1, whatever their QUATRO fields hold.
            if (!term.IsBCP2()) // BCP1
            {
                mode = Quatro.QUATROMODE.X_1;
            }
            else // BCP2はモードを変更できる
            {
                // Any AfeClk, DivNum and ChNum combination not listed leaves mode at X_ERR, e.g.
                // AfeClk 0, DivNum 2, ChNum 3, or AfeClk 2, which CheckQuatroSetting accepts.
                if (term.QuatroAfeClk == 0)
                {
                    switch (term.QuatroDivNum)
                    {
                        case 1:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_1;
                            break;
                        case 2:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_2;
                            else if (term.QuatroChNum == 2) mode = Quatro.QUATROMODE.X_3;
                            break;
                        case 4:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_4;
                            else if (term.QuatroChNum == 2) mode = Quatro.QUATROMODE.X_5;
                            else if (term.QuatroChNum == 3) mode = Quatro.QUATROMODE.X_6;
                            else if (term.QuatroChNum == 4) mode = Quatro.QUATROMODE.X_7;
                            break;
                    }
                }
                else if (term.QuatroAfeClk == 1)
                {
                    switch (term.QuatroDivNum)
                    {
                        case 1:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_8;
                            break;
                        case 2:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_1;
                            else if (term.QuatroChNum == 2) mode = Quatro.QUATROMODE.X_9;
                            break;
                        case 4:
                            if (term.QuatroChNum == 1) mode = Quatro.QUATROMODE.X_2;
                            else if (term.QuatroChNum == 2) mode = Quatro.QUATROMODE.X_3;
                            else if (term.QuatroChNum == 3) mode = Quatro.QUATROMODE.X_10;
                            else if (term.QuatroChNum == 4) mode = Quatro.QUATROMODE.X_11;
                            break;
                    }
                }
            }
            // X_ERR reports both frequencies as 0.
            if (mode == Quatro.QUATROMODE.X_ERR)
            {
                start_freq = 0;
                end_freq = 0;
            }
            else
            {
                // freqRangeTbl is indexed by the mode, so its entries must follow X_1 to X_11 in
                // order; X_ERR equals the table length, which is why the branch above handles it.
                start_freq = freqRangeTbl[(int)mode].start_freq;
                end_freq = freqRangeTbl[(int)mode].end_frea;
            }

            return mode;
        }

        /// <summary>
        /// 設定値が有効かどうかのチェック
        /// </summary>
        static public bool CheckQuatroSetting(SQLITE_ACCESS.SQLiteDataItemPLCTerminal term)
        {
            // Accepted upper limits are PlcClkSel 9, DivNum 4 and AfeClk 2, and ChNum must be 1 to
            // 4; the first failing check returns false.
            if (term.QuatroPlcClkSel > 9)
            {
                return false;
            }
            else if (term.QuatroDivNum > 4)
            {
                return false;
            }
            else if (term.QuatroAfeClk > 2)
            {
                return false;
            }
            else if (term.QuatroChNum > 4 || term.QuatroChNum == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// QUATROの設定から周波数を求める。
        /// </summary>
        static public float calcCarrierToFreq(int carrier, int QuatroAfeClk, int QuatroDivNum, int QuatroChNum, int QuatroPlcClkSel)
        {
            float min;  // 最小
            float max;  // 最大

            calcMinMaxFeq(QuatroAfeClk, QuatroDivNum, QuatroChNum, QuatroPlcClkSel, out min, out max);

            // The span is cut into 431 equal steps, so carrier 0 gives min and carrier 431 gives
            // max; nothing limits carrier to that range.
            float temp = (max - min) / 431f;

            return (float)(min + ((float)carrier * temp));
        }

        /// <summary>
        /// 最大値、最小値から周波数を算出
        /// </summary>
        static public float calcCarrierToFreq(int carrier, float min, float max)
        {
            // Example: min 1.92 and max 28.23 give a step of about 0.06104, so carrier 100 maps to
            // about 8.024.
            double temp = (max - min) / 431;

            return (float)(min + (float)carrier * temp);
        }

        /// <summary>
        /// 周波数から搬送波番号への計算
        /// </summary>
        static public int calcFreqToCarrier(float freq, float min, float max)
        {
            double temp = (max - min) / 431;

            // Inverse of calcCarrierToFreq. The int cast truncates toward zero, so 8.03 with the
            // same range gives 100, and a frequency below min gives 0 or a negative number.
            return (int)((freq - min) / temp);
        }

        /// <summary>
        /// 現在の周波数最小値と最大値を設定
        /// </summary>
        static public void calcMinMaxFeq(int QuatroAfeClk, int QuatroDivNum, int QuatroChNum, int QuatroPlcClkSel, out float min, out float max)
        {
            // The base edges 1.92 and 28.23 move up 31.25 per channel above 1, then scale by (1 +
            // AfeClk) / DivNum / 2^PlcClkSel. Example: AfeClk 1, DivNum 4, ChNum 2 and PlcClkSel 0
            // give min (1.92 + 31.25) * 2 / 4 = 16.585 and max (28.23 + 31.25) * 2 / 4 = 29.74.
            min = (1.92f + (((float)QuatroChNum - 1) * (float)31.25)) * (1 + QuatroAfeClk) / QuatroDivNum / (1 << QuatroPlcClkSel);
            max = (float)((28.23f + (((float)QuatroChNum - 1) * (float)31.25)) * (1 + QuatroAfeClk) / QuatroDivNum / (1 << QuatroPlcClkSel));
        }

        /// <summary>
        /// 0.1Mbpsを切り捨て速度を返す
        /// </summary>
        static public float CorrectSpeed(float speed, SQLITE_ACCESS.SQLiteDataItemPLCTerminal obj_plc_terminal)
        {
            //  不正値または、不正な機器情報の場合は補正値をそのまま返す
            if (speed == -1 || CheckQuatroSetting(obj_plc_terminal) == false)
            {
                return speed;
            }

            // Scales by (1 + AfeClk) / DivNum / 2^PlcClkSel and drops the fraction through the int
            // cast. Example: AfeClk 1, DivNum 4, PlcClkSel 0 and speed 150.7 give 0.5 * 150.7 =
            // 75.35, returned as 75.
            return (int)(((1f + obj_plc_terminal.QuatroAfeClk) / obj_plc_terminal.QuatroDivNum / (1 << obj_plc_terminal.QuatroPlcClkSel)) * speed);
        }

        /// <summary>
        /// PhyRateをQUATROの状態によって補正して返す
        /// </summary>
        static public int CorrectPhyrate(int phyrate, int QuatroPlcClkSel)
        {
            // A negative selector leaves phyrate unchanged; otherwise phyrate is integer-divided
            // by 2^QuatroPlcClkSel, e.g. 1000 with selector 2 gives 250.
            if (QuatroPlcClkSel >= 0)
            {
                return phyrate / (1 << QuatroPlcClkSel);
            }
            return phyrate;
        }
    }
}
