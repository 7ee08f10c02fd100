// Platzhalter für Valdalix.IO.ConfigFiles.INIFile, die Einstellungsbibliothek des Herstellers (in keiner
// Paketquelle zu haben): nur die Member, die ShutdowNer aufruft, aus ihren Aufrufern geschrieben.
using System;
using System.Collections.Generic;
using System.IO;

namespace Valdalix.IO.ConfigFiles
{
    /// <summary>
    /// Liest und schreibt Werte einer INI-Datei. Abschnitte und Schlüssel werden ohne Rücksicht auf
    /// Groß- und Kleinschreibung gefunden; jede andere Zeile (Kommentare, Reihenfolge) bleibt erhalten.
    /// </summary>
    class INIFile
    {
        private readonly string _Path;

        /// <param name="path">Pfad der INI-Datei</param>
        /// <param name="flag">Alle Aufrufer übergeben false; er wird nicht ausgewertet.</param>
        internal INIFile(string path, bool flag)
        {
            _Path = path;
        }

        /// <summary>
        /// Gibt den Wert zurück, bei toLower in Kleinbuchstaben; null, wenn Datei, Abschnitt oder Schlüssel fehlen.
        /// </summary>
        internal string GetValue(string section, string key, bool toLower)
        {
            if (!File.Exists(_Path)) return null;

            string current = null;
            foreach (string line in File.ReadAllLines(_Path))
            {
                string text = line.Trim();
                if (IsSection(text)) current = text.Substring(1, text.Length - 2).Trim();
                else if (Same(current, section) && IsKey(text, key))
                {
                    string value = text.Substring(text.IndexOf('=') + 1).Trim();
                    return toLower ? value.ToLower() : value;
                }
            }
            return null;
        }

        /// <summary>
        /// Schreibt den Wert sofort in die Datei: ersetzt die Zeile des Schlüssels, hängt ihn sonst ans Ende
        /// seines Abschnitts oder den Abschnitt ans Ende der Datei.
        /// </summary>
        /// <param name="flag">Alle Aufrufer übergeben false; er wird nicht ausgewertet.</param>
        internal void SetValue(string section, string key, string value, bool flag)
        {
            List<string> lines = File.Exists(_Path) ? new List<string>(File.ReadAllLines(_Path)) : new List<string>();
            string entry = key + "=" + value;
            string current = null;
            int end = -1; // Zeile nach dem letzten nicht leeren Eintrag des Abschnitts

            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (IsSection(text))
                {
                    current = text.Substring(1, text.Length - 2).Trim();
                    if (Same(current, section)) end = i + 1;
                }
                else if (Same(current, section) && IsKey(text, key))
                {
                    lines[i] = entry;
                    File.WriteAllLines(_Path, lines);
                    return;
                }
                else if (Same(current, section) && text.Length > 0) end = i + 1;
            }

            if (end >= 0) lines.Insert(end, entry);
            else
            {
                if (lines.Count > 0 && lines[lines.Count - 1].Trim().Length > 0) lines.Add("");
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(_Path, lines);
        }

        private static bool IsSection(string text)
        {
            return text.StartsWith("[") && text.EndsWith("]");
        }

        private static bool IsKey(string text, string key)
        {
            int eq = text.IndexOf('=');
            return eq > 0 && Same(text.Substring(0, eq).Trim(), key);
        }

        private static bool Same(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
