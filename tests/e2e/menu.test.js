// Starts example/run and checks the page as a browser gets it: jsdom loads the stylesheet and scripts
// from WebResource.axd and runs the startup script.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const { JSDOM, ResourceLoader } = require('jsdom');

const url = 'http://127.0.0.1:8080/';
const chrome = 'Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/131.0.0.0 Safari/537.36';
const wait = ms => new Promise(resolve => setTimeout(resolve, ms));
let server;

before(async () => {
  server = spawn(`${__dirname}/../../example/run`, { detached: true, stdio: 'ignore' });
  for (let i = 0; i < 120; i++, await wait(1000)) {
    try { if ((await fetch(url)).ok) return; } catch { }
  }
  throw new Error('example/run did not answer');
});

after(() => process.kill(-server.pid));

test('a script-capable browser gets the stylesheet and scripts, and a header click folds its group in each menu on the page', async () => {
  const html = await (await fetch(url, { headers: { 'User-Agent': chrome } })).text();
  assert.match(html, /<link href="\/WebResource\.axd\?d=[^"]+" type="text\/css" rel="Stylesheet"/);
  assert.match(html, /<script src="\/WebResource\.axd\?d=[^"]+" type="text\/javascript">/);
  assert.match(html, /new NavMenu\("Menu1_Container"\);Menu1_Container\.init\(\);/);

  const dom = await JSDOM.fromURL(url, { resources: new ResourceLoader({ userAgent: chrome }), runScripts: 'dangerously' });
  const { document, getComputedStyle } = dom.window;
  await new Promise(resolve => dom.window.addEventListener('load', resolve));
  const header = document.querySelector('#Menu1_Container span');
  const link = header.parentNode.querySelector('a');
  assert.equal(getComputedStyle(link).display, 'none');
  header.click();
  assert.equal(getComputedStyle(link).display, 'block');
  header.click();
  assert.equal(getComputedStyle(link).display, 'none');
  const other = document.querySelector('#Menu2_Container span');
  other.click();
  assert.equal(getComputedStyle(other.parentNode.querySelector('a')).display, 'block');
  dom.window.close();
});

test('a browser without script support gets neither the stylesheet nor the scripts', async () => {
  const html = await (await fetch(url)).text();
  assert.match(html, /<span class="head">News<\/span>/);
  assert.doesNotMatch(html, /WebResource\.axd|new NavMenu/);
});
