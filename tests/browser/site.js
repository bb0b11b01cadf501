// Hilfen der Browsertests: startet die Beispiel-Website mit example/start.sh in einem eigenen
// Ordner und steuert Debians Chromium mit playwright-core (jeder Start mit neuem leeren Profil).
const { spawn } = require('node:child_process');
const fs = require('node:fs');
const os = require('node:os');
const path = require('node:path');
const { chromium } = require('playwright-core');

async function starteSite(port, env = {}) {
  const ordner = fs.mkdtempSync(path.join(os.tmpdir(), 'df-site-'));
  const prozess = spawn('bash', [path.join(__dirname, '..', '..', 'example', 'start.sh')], {
    env: { ...process.env, DF_PORT: String(port), DF_SITE: ordner, ...env }, stdio: 'ignore', detached: true,
  });
  prozess.unref();
  const url = `http://127.0.0.1:${port}/`;
  for (let i = 0; i < 300; i++) {
    try {
      if ((await fetch(url + 'Dienstfahrten.aspx')).status === 200) break;
    } catch { /* noch nicht gestartet */ }
    await new Promise((r) => setTimeout(r, 500));
  }
  return { url, ordner, stop: () => process.kill(-prozess.pid, 'SIGTERM') };
}

async function starteBrowser() {
  return chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--headless', '--no-sandbox', '--disable-gpu', '--no-first-run', '--disable-background-networking',
      '--disable-component-update', '--disable-sync'],
  });
}

// Klick mit Postback: wartet, bis die neue Seite geladen ist.
async function klick(seite, selektor) {
  await Promise.all([seite.waitForNavigation(), seite.click(selektor)]);
}

// Liest die Mails aus dem Abholordner, Base64-Teile dekodiert.
function mails(ordner) {
  const mailOrdner = path.join(ordner, 'mail');
  if (!fs.existsSync(mailOrdner)) return [];
  return fs.readdirSync(mailOrdner).map((datei) => {
    const text = fs.readFileSync(path.join(mailOrdner, datei), 'utf8');
    const teile = text.split(/\r?\n\r?\n/);
    const kopf = teile[0];
    const rumpf = teile.slice(1).join('\n\n');
    return kopf + '\n\n' + (/base64/i.test(kopf) ? Buffer.from(rumpf.replace(/\s/g, ''), 'base64').toString('utf8') : rumpf);
  });
}

module.exports = { starteSite, starteBrowser, klick, mails };
